/*
 * Purchase line: product, quantity and price.
 */
namespace Entidades.Inventario
{
    public class DetCompra
    {
        public string IdProducto { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
    }
}
