/*
 * Returns the id and type of the parametrogeneralmovil row with the lowest id, or null when there
 * are no rows.
 */
namespace Negocio.Base
{
    public class ParametroGeneralMovil
    {
        public Entidades.Base.ParametroGeneralMovil searchAllofDefault()
        {
            return Conexion.First<Entidades.Base.ParametroGeneralMovil>("select idparametro, tipo from parametrogeneralmovil order by idparametro limit 1");
        }
    }
}
