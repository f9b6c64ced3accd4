/*
 * Lists every customer group from grupocliente, ordered by idgrupo.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class GrupoCliente
    {
        public List<Entidades.Base.GrupoCliente> GetGrupos()
        {
            return Conexion.Query<Entidades.Base.GrupoCliente>("select idgrupo, descripcion from grupocliente order by idgrupo");
        }
    }
}
