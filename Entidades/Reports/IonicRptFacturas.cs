/*
 * Invoice report row, filled from libroventas or from facturalocal, where the authorization comes
 * from the invoice's dosification.
 */
namespace Entidades.Reports
{
    public class IonicRptFacturas
    {
        public string Autorizacion { get; set; }
        public long NroFactura { get; set; }
        public System.DateTime Fecha { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        public decimal Total { get; set; }
        public int IdSucursal { get; set; }
    }
}
