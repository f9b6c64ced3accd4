/*
 * Every public method calls one private query with a fixed type string and returns rows in date,
 * then number, order. The plain methods pass a null branch, so rows of every branch come back. The
 * centralized methods pass the caller's branch id through to the filter.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    // Las ventas de cada tipo (vista ionicventas) entre las fechas; centralizado: las de la sucursal.
    public class IonicRptVentas
    {
        internal const string Filtro = "where tipo = @p0 and fecha::date between cast(@p1 as date) and cast(@p2 as date) and (@p3::text is null or idsucursal = cast(@p3 as int)) ";

        /// <summary>
        /// Gives null, not an empty list, when nothing matches, as Conexion.Query does. Date
        /// strings the database cannot cast to date make the query fail.
        /// </summary>
        private List<Entidades.Reports.IonicRptVentas> Ventas(string tipo, string initDate, string finalDate, string idSucursal)
        {
            return Conexion.Query<Entidades.Reports.IonicRptVentas>("select tipo, numero, fecha, cliente, total, idsucursal from ionicventas " + Filtro + "order by fecha, numero",
                tipo, initDate, finalDate, idSucursal);
        }

        public List<Entidades.Reports.IonicRptVentas> GetVentasLocal(string initDate, string finalDate, int idEmpresa) { return Ventas("Local", initDate, finalDate, null); }

        public List<Entidades.Reports.IonicRptVentas> GetVentasComercial(string initDate, string finalDate, int idEmpresa) { return Ventas("Comercial", initDate, finalDate, null); }

        public List<Entidades.Reports.IonicRptVentas> GetVentasDistribucion(string initDate, string finalDate, int idEmpresa) { return Ventas("Distribucion", initDate, finalDate, null); }

        public List<Entidades.Reports.IonicRptVentas> GetVentasPunto(string initDate, string finalDate) { return Ventas("PuntodeVenta", initDate, finalDate, null); }

        public List<Entidades.Reports.IonicRptVentas> GetVentasLocalCentralizado(string initDate, string finalDate, int idEmpresa, string idSucursal) { return Ventas("Local", initDate, finalDate, idSucursal); }

        public List<Entidades.Reports.IonicRptVentas> GetVentasComercialCentralizado(string initDate, string finalDate, int idEmpresa, string idSucursal) { return Ventas("Comercial", initDate, finalDate, idSucursal); }

        public List<Entidades.Reports.IonicRptVentas> GetVentasDistribucionCentralizado(string initDate, string finalDate, int idEmpresa, string idSucursal) { return Ventas("Distribucion", initDate, finalDate, idSucursal); }

        public List<Entidades.Reports.IonicRptVentas> GetVentasPuntoCentralizado(string initDate, string finalDate, string idSucursal) { return Ventas("PuntodeVenta", initDate, finalDate, idSucursal); }
    }
}
