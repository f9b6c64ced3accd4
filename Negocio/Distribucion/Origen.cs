/*
 * Lists the origen rows by id with their description, or null when there are none.
 */
using System.Collections.Generic;

namespace Negocio.Distribucion
{
    public class Origen
    {
        public List<Entidades.Distribucion.Origen> GetOrigen()
        {
            return Conexion.Query<Entidades.Distribucion.Origen>("select idorigen, descripcion from origen order by idorigen");
        }
    }
}
