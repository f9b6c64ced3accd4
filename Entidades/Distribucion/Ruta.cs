/*
 * Route id and description row.
 */
namespace Entidades.Distribucion
{
    public class Ruta
    {
        public int IdRuta { get; set; }
        public string Descripcion { get; set; }
    }
}
