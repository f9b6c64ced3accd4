/*
 * Business type id and description.
 */
namespace Entidades.Distribucion
{
    public class TipoNegocio
    {
        public int IdTipoNegocio { get; set; }
        public string Descripcion { get; set; }
    }
}
