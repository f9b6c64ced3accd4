/*
 * Count and sum of report documents; Registros and Transacciones both hold count(*).
 */
namespace Entidades.Reports
{
    public class IonicRptTotales
    {
        public long Registros { get; set; }
        public decimal Total { get; set; }
        public long Transacciones { get; set; }
    }
}
