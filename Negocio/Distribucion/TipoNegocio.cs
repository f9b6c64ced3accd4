/*
 * Lists business types by id with their description, or null when there are none.
 */
using System.Collections.Generic;

namespace Negocio.Distribucion
{
    public class TipoNegocio
    {
        public List<Entidades.Distribucion.TipoNegocio> GetTiposNegocios()
        {
            return Conexion.Query<Entidades.Distribucion.TipoNegocio>("select idtiponegocio, descripcion from tiponegocio order by idtiponegocio");
        }
    }
}
