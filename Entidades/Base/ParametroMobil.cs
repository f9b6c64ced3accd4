/*
 * Settings row keyed by IdCodigo: a user, two warehouse ids (IdAlmacenP and IdAlmacenV), a
 * dosification id, a numeric Estado and a StatusType.
 */
namespace Entidades.Base
{
    public class ParametroMobil
    {
        public string IdCodigo { get; set; }
        public int IdUsuario { get; set; }
        public int IdAlmacenP { get; set; }
        public int IdAlmacenV { get; set; }
        public long IdDosificacion { get; set; }
        public int Estado { get; set; }
        public Entidades.StatusType statusType { get; set; }
    }
}
