/*
 * Quantity of a product in a warehouse; the inventory report reads the stock table joined with
 * producto and almacen.
 */
namespace Entidades.Distribucion
{
    public class Stock
    {
        public int IdAlmacen { get; set; }
        public string IdProducto { get; set; }
        public decimal Cantidad { get; set; }
    }
}
