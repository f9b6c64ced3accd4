/*
 * Group row whose Tipo is the value lstGrupoLocal matches against.
 */
namespace Entidades.Base
{
    public class GrupoLocal
    {
        public int IdGrupo { get; set; }
        public string Descripcion { get; set; }
        public string Tipo { get; set; }
    }
}
