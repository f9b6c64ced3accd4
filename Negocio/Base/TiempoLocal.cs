/*
 * Lists the tiempolocal rows by id with their description, or null when there are none.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class TiempoLocal
    {
        public List<Entidades.Base.TiempoLocal> GetTiemposLocal()
        {
            return Conexion.Query<Entidades.Base.TiempoLocal>("select idtiempo, descripcion from tiempolocal order by idtiempo");
        }
    }
}
