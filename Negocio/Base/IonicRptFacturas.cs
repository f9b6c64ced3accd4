/*
 * Builds invoice reports from two sources with one shared filter: libroventas for commercial
 * invoices, and facturalocal joined with its dosification for local ones. Each source has a method
 * that passes null as the branch, covering all branches, and a centralized method that passes
 * idSucursal.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    // Facturas entre las fechas: comercial del libro de ventas, las demas del punto de venta local.
    public class IonicRptFacturas
    {
        private const string Filtro = "where fecha::date between cast(@p0 as date) and cast(@p1 as date) and (@p2::text is null or idsucursal = cast(@p2 as int)) order by fecha, nrofactura";
        private const string Comercial = "select autorizacion, nrofactura, fecha, nit, razonsocial, total, idsucursal from libroventas ";
        /// <summary>
        /// The left join keeps invoices whose iddosificacion has no dosificacion row; they appear
        /// with a null autorizacion.
        /// </summary>
        private const string Locales = "select d.autorizacion, f.nrofactura, f.fecha, f.nit, f.razonsocial, f.total, f.idsucursal from facturalocal f left join dosificacion d using (iddosificacion) ";

        public List<Entidades.Reports.IonicRptFacturas> GetFacturasComercial(string initDate, string finalDate, int idEmpresa)
        {
            // Null branch: commercial invoices from every branch within the date range.
            return Conexion.Query<Entidades.Reports.IonicRptFacturas>(Comercial + Filtro, initDate, finalDate, null);
        }

        public List<Entidades.Reports.IonicRptFacturas> GetFacturasComercialCentralizado(string idSucursal, string initDate, string finalDate, int idEmpresa)
        {
            return Conexion.Query<Entidades.Reports.IonicRptFacturas>(Comercial + Filtro, initDate, finalDate, idSucursal);
        }

        public List<Entidades.Reports.IonicRptFacturas> GetFacturas(string initDate, string finalDate, int idEmpresa)
        {
            return Conexion.Query<Entidades.Reports.IonicRptFacturas>(Locales + Filtro, initDate, finalDate, null);
        }

        public List<Entidades.Reports.IonicRptFacturas> GetFacturasCentralizadas(string initDate, string finalDate, int idEmpresa, string idSucursal)
        {
            // Same query as GetFacturas, with idSucursal bound to @p2. This method takes
            // idSucursal last, while GetFacturasComercialCentralizado takes it first.
            return Conexion.Query<Entidades.Reports.IonicRptFacturas>(Locales + Filtro, initDate, finalDate, idSucursal);
        }
    }
}
