/*
 * Exchanges shifts for synchronization. It reads those not yet flagged synchronized and inserts
 * received ones by their own idturno, skipping any id already present.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class TurnoLocal
    {
        public void SyncTurnoLocal(List<Entidades.Base.TurnoLocal> turnos)
        {
            // One statement and connection per shift, so a failure leaves earlier shifts stored.
            foreach (var t in turnos)
                Conexion.Execute("insert into turnolocal (idturno, idsucursal, idusuario, fecha) values (@p0, @p1, @p2, @p3) on conflict (idturno) do nothing",
                    t.IdTurno, t.IdSucursal, t.IdUsuario, t.Fecha);
        }

        public List<Entidades.Base.TurnoLocal> GetTurnoLocalForSync()
        {
            return Conexion.Query<Entidades.Base.TurnoLocal>("select idturno, idsucursal, idusuario, fecha from turnolocal where not sincronizado order by idturno");
        }
    }
}
