/*
 * Stores invoices from the local point of sale and reads those not yet synchronized;
 * ActualizarFacturaLocalSync then sets the flag on the four sync tables.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class FacturaLocal
    {
        public void SyncFacturaLocal(List<Entidades.Base.FacturaLocal> facturas)
        {
            // Inserts each invoice on its own; an idfactura that is already present is left
            // untouched, so a repeated batch adds nothing.
            foreach (var f in facturas)
                Conexion.Execute("insert into facturalocal (idfactura, iddosificacion, nrofactura, fecha, nit, razonsocial, total, idsucursal, idturno) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8) on conflict (idfactura) do nothing",
                    f.IdFactura, f.IdDosificacion, f.NroFactura, f.Fecha, f.Nit, f.RazonSocial, f.Total, f.IdSucursal, f.IdTurno);
        }

        // Marca como sincronizado todo lo que GetFacturasLocalForSync entrega.
        public void ActualizarFacturaLocalSync()
        {
            // Covers dosificacion, turnolocal, facturalocal and detfacturalocal in one pass, the
            // same tables whose unsynchronized rows the ForSync readers return.
            foreach (var tabla in new[] { "dosificacion", "turnolocal", "facturalocal", "detfacturalocal" })
                Conexion.Execute("update " + tabla + " set sincronizado = true where not sincronizado");
        }

        public List<Entidades.Base.FacturaLocal> GetFacturaLocalForSync()
        {
            return Conexion.Query<Entidades.Base.FacturaLocal>("select idfactura, iddosificacion, nrofactura, fecha, nit, razonsocial, total, idsucursal, idturno from facturalocal where not sincronizado order by idfactura");
        }
    }
}
