/*
 * Proforma line: product, quantity and price.
 */
namespace Entidades.Inventario
{
    public class DetProforma
    {
        public string IdProducto { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
    }
}
