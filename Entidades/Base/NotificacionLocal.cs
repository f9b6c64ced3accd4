/*
 * Notification for a user that holds a numeric Estado alongside a StatusType value, with a type
 * and a description.
 */
namespace Entidades.Base
{
    public class NotificacionLocal
    {
        public long IdNotificacionLocal { get; set; }
        public int IdUsuario { get; set; }
        public string Tipo { get; set; }
        public string Descripcion { get; set; }
        public int Estado { get; set; }
        public Entidades.StatusType statusType { get; set; }
    }
}
