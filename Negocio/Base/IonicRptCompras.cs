/*
 * Builds the purchase report from the compra table, with an optional filter to one branch.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    // Las compras entre las fechas; centralizado: las de la sucursal.
    public class IonicRptCompras
    {
        internal const string Filtro = "where fecha::date between cast(@p0 as date) and cast(@p1 as date) and (@p2::text is null or idsucursal = cast(@p2 as int)) ";

        /// <summary>
        /// Passes null as the branch, so idSucursal has no effect and purchases from every branch
        /// are reported.
        /// </summary>
        public List<Entidades.Reports.IonicRptCompras> GetCompras(string idSucursal, string initDate, string finalDate) { return GetComprasCentralizado(null, initDate, finalDate); }

        public List<Entidades.Reports.IonicRptCompras> GetComprasCentralizado(string idSucursal, string initDate, string finalDate)
        {
            return Conexion.Query<Entidades.Reports.IonicRptCompras>("select idcompra, fecha, idproveedor, total, idsucursal from compra " + Filtro + "order by fecha, idcompra", initDate, finalDate, idSucursal);
        }
    }
}
