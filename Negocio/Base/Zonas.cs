/*
 * Lists zones by id with their description, or null when there are none.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class Zonas
    {
        public List<Entidades.Base.Zonas> GetZonas()
        {
            return Conexion.Query<Entidades.Base.Zonas>("select idzona, descripcion from zonas order by idzona");
        }
    }
}
