/*
 * Reads and saves a user's notifications. Reads keep only rows with estado 1, optionally of one
 * type, and return null when there are none.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class NotificacionLocal
    {
        private const string Select = "select idnotificacionlocal, idusuario, tipo, descripcion, estado from notificacionlocal ";

        // Las notificaciones activas del usuario.
        public List<Entidades.Base.NotificacionLocal> GetNotificacionesByUsuario(int idUsuario)
        {
            return Conexion.Query<Entidades.Base.NotificacionLocal>(Select + "where idusuario = @p0 and estado = 1 order by idnotificacionlocal", idUsuario);
        }

        public List<Entidades.Base.NotificacionLocal> GetNotificacionesByUsuario(int idUsuario, string tipo)
        {
            return Conexion.Query<Entidades.Base.NotificacionLocal>(Select + "where idusuario = @p0 and tipo = @p1 and estado = 1 order by idnotificacionlocal", idUsuario, tipo);
        }

        /// <summary>
        /// An UPDATE or Modificado status rewrites the row found by its id. Any other status
        /// inserts a row and stores the generated key back on the object; the cast needs that key
        /// to come back as a 64-bit integer.
        /// </summary>
        public void Save(Entidades.Base.NotificacionLocal n)
        {
            if (n.statusType == Entidades.StatusType.UPDATE || n.statusType == Entidades.StatusType.Modificado)
                Conexion.Execute("update notificacionlocal set idusuario = @p1, tipo = @p2, descripcion = @p3, estado = @p4 where idnotificacionlocal = @p0",
                    n.IdNotificacionLocal, n.IdUsuario, n.Tipo, n.Descripcion, n.Estado);
            else
                n.IdNotificacionLocal = (long)Conexion.Scalar("insert into notificacionlocal (idusuario, tipo, descripcion, estado) values (@p0, @p1, @p2, @p3) returning idnotificacionlocal",
                    n.IdUsuario, n.Tipo, n.Descripcion, n.Estado);
        }
    }
}
