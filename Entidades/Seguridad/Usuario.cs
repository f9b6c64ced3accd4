/*
 * Pair of user id and password strings.
 */
namespace Entidades.Seguridad
{
    public class Usuario
    {
        public string idUsuario { get; set; }
        public string password { get; set; }
    }
}
