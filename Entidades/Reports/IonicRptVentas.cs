/*
 * Sales report row with a Tipo, a document Numero, a date, a customer, a total and a branch.
 */
namespace Entidades.Reports
{
    public class IonicRptVentas
    {
        public string Tipo { get; set; }
        public long Numero { get; set; }
        public System.DateTime Fecha { get; set; }
        public string Cliente { get; set; }
        public decimal Total { get; set; }
        public int IdSucursal { get; set; }
    }
}
