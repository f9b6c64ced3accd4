/*
 * Finds the sale customer whose nit equals the given string, through Conexion.First.
 */
namespace Negocio.Base
{
    public class ClienteVenta
    {
        public Entidades.Base.ClienteVenta searchByNit(string nit)
        {
            return Conexion.First<Entidades.Base.ClienteVenta>("select nit, razonsocial from clienteventa where nit = @p0", nit);
        }
    }
}
