/*
 * Line of a PedidoFood order: product, its description, quantity and price.
 */
namespace Entidades.Base
{
    public class DetPedidoFood
    {
        public string IdProducto { get; set; }
        public string Descripcion { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
    }
}
