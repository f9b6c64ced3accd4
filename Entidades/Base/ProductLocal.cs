/*
 * Product row with a printer name, a price, a numeric Estado and a StatusType.
 */
namespace Entidades.Base
{
    public class ProductLocal
    {
        public string IdProducto { get; set; }
        public string Descripcion { get; set; }
        public string Impresora { get; set; }
        public decimal Precio { get; set; }
        public int Estado { get; set; }
        public Entidades.StatusType statusType { get; set; }
    }
}
