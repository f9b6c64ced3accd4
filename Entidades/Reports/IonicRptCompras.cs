/*
 * Purchase report row, filled by GetCompras and GetComprasCentralizado from the compra table.
 */
namespace Entidades.Reports
{
    public class IonicRptCompras
    {
        public long IdCompra { get; set; }
        public System.DateTime Fecha { get; set; }
        public string IdProveedor { get; set; }
        public decimal Total { get; set; }
        public int IdSucursal { get; set; }
    }
}
