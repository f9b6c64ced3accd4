/*
 * Product id, description and price; DetPedidoMovil carries one as Producto.
 */
namespace Entidades.Base
{
    public class Product
    {
        public string IdProducto { get; set; }
        public string Descripcion { get; set; }
        public decimal Precio { get; set; }
    }
}
