/*
 * Carrier id and name; PedidoMovil.Transporte holds one.
 */
namespace Entidades.Distribucion
{
    public class Transportista
    {
        public int IdTransportista { get; set; }
        public string Nombre { get; set; }
    }
}
