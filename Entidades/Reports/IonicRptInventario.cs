/*
 * Inventory report row: stock quantity per warehouse and product, with the product description.
 */
namespace Entidades.Reports
{
    public class IonicRptInventario
    {
        public int IdAlmacen { get; set; }
        public string IdProducto { get; set; }
        public string Descripcion { get; set; }
        public decimal Cantidad { get; set; }
    }
}
