/*
 * Shift of a user at a branch on a date; each FacturaLocal carries its IdTurno.
 */
namespace Entidades.Base
{
    public class TurnoLocal
    {
        public long IdTurno { get; set; }
        public int IdSucursal { get; set; }
        public int IdUsuario { get; set; }
        public System.DateTime Fecha { get; set; }
    }
}
