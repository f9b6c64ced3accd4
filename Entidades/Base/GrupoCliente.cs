/*
 * Customer group id and description, listed by GetGrupos.
 */
namespace Entidades.Base
{
    public class GrupoCliente
    {
        public int IdGrupo { get; set; }
        public string Descripcion { get; set; }
    }
}
