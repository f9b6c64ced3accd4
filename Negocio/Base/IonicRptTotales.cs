/*
 * Counts documents and sums their totals, for purchases and for each sales type. It reuses the
 * Filtro strings of IonicRptCompras and IonicRptVentas, so the totals select the same rows as
 * those reports. Each public sales method is a one-line wrapper that fixes the type string and
 * passes either null, for all branches, or the given idSucursal.
 */
namespace Negocio.Base
{
    // Cantidad de documentos y su total, de compras o de ventas de cada tipo, entre las fechas.
    public class IonicRptTotales
    {
        /// <summary>
        /// Registros and transacciones are both count(*). Coalesce turns the null sum of an empty
        /// range into 0, so a range with no documents gives 0, 0 and 0.
        /// </summary>
        private const string Totales = "select count(*) as registros, coalesce(sum(total), 0) as total, count(*) as transacciones ";

        private Entidades.Reports.IonicRptTotales Ventas(string tipo, string initDate, string finalDate, string idSucursal)
        {
            // Arguments go in the order tipo, initDate, finalDate, idSucursal, the same order
            // IonicRptResumen uses with this filter.
            return Conexion.First<Entidades.Reports.IonicRptTotales>(Totales + "from ionicventas " + IonicRptVentas.Filtro, tipo, initDate, finalDate, idSucursal);
        }

        public Entidades.Reports.IonicRptTotales GetTotalCompras(string initDate, string finalDate) { return GetTotalComprasCentralizado(initDate, finalDate, null); }

        public Entidades.Reports.IonicRptTotales GetTotalComprasCentralizado(string initDate, string finalDate, string idSucursal)
        {
            // Follows the order the purchase filter expects: initDate, finalDate, then idSucursal
            // as @p2, where null means every branch.
            return Conexion.First<Entidades.Reports.IonicRptTotales>(Totales + "from compra " + IonicRptCompras.Filtro, initDate, finalDate, idSucursal);
        }

        /// <summary>
        /// The four type strings used here are Local, Comercial, Distribucion and PuntodeVenta; the
        /// wrappers without a branch parameter pass null for all branches.
        /// </summary>
        public Entidades.Reports.IonicRptTotales GetVentasLocalTotal(string initDate, string finalDate) { return Ventas("Local", initDate, finalDate, null); }

        public Entidades.Reports.IonicRptTotales GetVentasComercialTotal(string initDate, string finalDate) { return Ventas("Comercial", initDate, finalDate, null); }

        public Entidades.Reports.IonicRptTotales GetVentasDistribucionTotal(string initDate, string finalDate) { return Ventas("Distribucion", initDate, finalDate, null); }

        public Entidades.Reports.IonicRptTotales GetVentasPuntoTotal(string initDate, string finalDate) { return Ventas("PuntodeVenta", initDate, finalDate, null); }

        /// <summary>
        /// The centralized wrappers differ from the plain ones only in passing idSucursal through
        /// to the filter.
        /// </summary>
        public Entidades.Reports.IonicRptTotales GetVentasLocalTotalCentralizado(string initDate, string finalDate, string idSucursal) { return Ventas("Local", initDate, finalDate, idSucursal); }

        public Entidades.Reports.IonicRptTotales GetVentasComercialCentralizadoTotal(string initDate, string finalDate, string idSucursal) { return Ventas("Comercial", initDate, finalDate, idSucursal); }

        public Entidades.Reports.IonicRptTotales GetVentasDistribucionCentralizadoTotal(string initDate, string finalDate, string idSucursal) { return Ventas("Distribucion", initDate, finalDate, idSucursal); }

        public Entidades.Reports.IonicRptTotales GetVentasPuntoTotalCentralizado(string initDate, string finalDate, string idSucursal) { return Ventas("PuntodeVenta", initDate, finalDate, idSucursal); }
    }
}
