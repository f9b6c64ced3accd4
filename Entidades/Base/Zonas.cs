/*
 * Zone id and description row.
 */
namespace Entidades.Base
{
    public class Zonas
    {
        public int IdZona { get; set; }
        public string Descripcion { get; set; }
    }
}
