/*
 * Lists the grupolocal rows whose tipo equals the given string, ordered by idgrupo.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class GrupoLocal
    {
        public List<Entidades.Base.GrupoLocal> lstGrupoLocal(string tipo)
        {
            return Conexion.Query<Entidades.Base.GrupoLocal>("select idgrupo, descripcion, tipo from grupolocal where tipo = @p0 order by idgrupo", tipo);
        }
    }
}
