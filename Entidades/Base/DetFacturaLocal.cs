/*
 * Invoice line synced from the local point of sale; IdFactura plus IdProducto is its conflict key
 * on insert.
 */
namespace Entidades.Base
{
    public class DetFacturaLocal
    {
        public long IdFactura { get; set; }
        public string IdProducto { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
    }
}
