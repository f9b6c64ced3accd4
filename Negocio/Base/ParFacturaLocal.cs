/*
 * Returns the name and address from the parameter row with the lowest id, or null when the table
 * is empty.
 */
namespace Negocio.Base
{
    public class ParFacturaLocal
    {
        public Entidades.Base.ParFacturaLocal Search()
        {
            return Conexion.First<Entidades.Base.ParFacturaLocal>("select nombrelocal, direccion from parfacturalocal order by idparametro limit 1");
        }
    }
}
