/*
 * Reads and writes dosification rows and drives the local invoice sync. SyncDossage stores an
 * incoming batch in this order: dosifications, shifts, invoices, then invoice lines, handing each
 * list to the matching Negocio class. The ForSync readers here and in FacturaLocal and
 * DetFacturaLocal return the rows whose sincronizado flag is still false.
 */
using System.Collections.Generic;
using Entidades.Base.JsonObjects;

namespace Negocio.Base
{
    public class Dossage
    {
        public Entidades.Base.Dossage GetByIdDosificacion(long idDosificacion)
        {
            return Conexion.First<Entidades.Base.Dossage>("select iddosificacion, autorizacion, nrofactura, fechalimite from dosificacion where iddosificacion = @p0", idDosificacion);
        }

        // El movil informa el ultimo numero de factura emitido.
        public void UpdateDosificacion(Entidades.Base.Dossage d)
        {
            // Changes only nrofactura; the other dosification fields keep their stored values.
            Conexion.Execute("update dosificacion set nrofactura = @p1 where iddosificacion = @p0", d.IdDosificacion, d.NroFactura);
        }
        // Guarda lo que el punto de venta local envia: dosificaciones, turnos, facturas y su detalle.
        public void SyncDossage(JsonSyncFacturaLocal data)
        {
            // A null list is treated as empty; an iddosificacion that already exists keeps its
            // stored row unchanged.
            foreach (var d in data.ListDosificaciones ?? new List<Entidades.Base.Dossage>())
                Conexion.Execute("insert into dosificacion (iddosificacion, autorizacion, nrofactura, fechalimite) values (@p0, @p1, @p2, @p3) on conflict (iddosificacion) do nothing",
                    d.IdDosificacion, d.Autorizacion, d.NroFactura, d.FechaLimite);
            // Shifts and invoices come after the dosifications, and invoice lines after the
            // invoices, so each batch writes the ids that rows carry before the rows that carry
            // them.
            new TurnoLocal().SyncTurnoLocal(data.ListTurnosLocales ?? new List<Entidades.Base.TurnoLocal>());
            new FacturaLocal().SyncFacturaLocal(data.ListFacturas ?? new List<Entidades.Base.FacturaLocal>());
            new DetFacturaLocal().SyncDetFacturaLocal(data.ListDetFactura ?? new List<Entidades.Base.DetFacturaLocal>());
        }

        public List<Entidades.Base.Dossage> GetDosificacionForSync()
        {
            return Conexion.Query<Entidades.Base.Dossage>("select iddosificacion, autorizacion, nrofactura, fechalimite from dosificacion where not sincronizado order by iddosificacion");
        }
    }
}
