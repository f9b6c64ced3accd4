/*
 * User id, Usuario name and Nombre.
 */
namespace Entidades.Base
{
    public class User
    {
        public int IdUsuario { get; set; }
        public string Usuario { get; set; }
        public string Nombre { get; set; }
    }
}
