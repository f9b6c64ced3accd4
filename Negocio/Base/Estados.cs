/*
 * Lists every status row from the estados table, ordered by idestado.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class Estados
    {
        public List<Entidades.Base.Estados> GetEstados()
        {
            return Conexion.Query<Entidades.Base.Estados>("select idestado, descripcion from estados order by idestado");
        }
    }
}
