/*
 * Origin id and description row.
 */
namespace Entidades.Distribucion
{
    public class Origen
    {
        public int IdOrigen { get; set; }
        public string Descripcion { get; set; }
    }
}
