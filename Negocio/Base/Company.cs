/*
 * Returns the company row with the lowest idempresa; limit 1 keeps the result to one row.
 */
namespace Negocio.Base
{
    public class Company
    {
        public Entidades.Base.Company Search()
        {
            return Conexion.First<Entidades.Base.Company>("select idempresa, razonsocial, nit from empresa order by idempresa limit 1");
        }
    }
}
