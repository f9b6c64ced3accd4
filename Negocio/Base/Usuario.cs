/*
 * Returns the user whose name and password both match exactly, or null when none does.
 */
namespace Negocio.Base
{
    public class Usuario
    {
        public Entidades.Base.User Login(string usuario, string password)
        {
            return Conexion.First<Entidades.Base.User>("select idusuario, usuario, nombre from usuario where usuario = @p0 and password = @p1", usuario, password);
        }
    }
}
