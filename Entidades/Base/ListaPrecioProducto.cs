/*
 * Price of a product within a price list for one warehouse.
 */
namespace Entidades.Base
{
    public class ListaPrecioProducto
    {
        public int IdLista { get; set; }
        public string IdProducto { get; set; }
        public int IdAlmacen { get; set; }
        public decimal Precio { get; set; }
    }
}
