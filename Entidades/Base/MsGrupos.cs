/*
 * Group row with the same fields as GrupoLocal plus an Ocupado flag.
 */
namespace Entidades.Base
{
    public class MsGrupos
    {
        public int IdGrupo { get; set; }
        public string Descripcion { get; set; }
        public string Tipo { get; set; }
        public bool Ocupado { get; set; }
    }
}
