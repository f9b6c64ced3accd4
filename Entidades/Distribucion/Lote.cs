/*
 * Product lot with its expiry date; DetPedidoMovil.Lote holds one.
 */
namespace Entidades.Distribucion
{
    public class Lote
    {
        public string IdLote { get; set; }
        public string IdProducto { get; set; }
        public System.DateTime FechaVencimiento { get; set; }
    }
}
