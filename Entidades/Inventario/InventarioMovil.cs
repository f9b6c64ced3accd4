/*
 * Inventory record of a product quantity in a warehouse, with the date, the user and a StatusType.
 */
namespace Entidades.Inventario
{
    public class InventarioMovil
    {
        public long IdRegistro { get; set; }
        public int IdAlmacen { get; set; }
        public string IdProducto { get; set; }
        public decimal Cantidad { get; set; }
        public System.DateTime Fecha { get; set; }
        public int IdUsuario { get; set; }
        public Entidades.StatusType statusType { get; set; }
    }
}
