/*
 * Lists routes by id with their description, or null when there are none.
 */
using System.Collections.Generic;

namespace Negocio.Distribucion
{
    public class Rutas
    {
        public List<Entidades.Distribucion.Ruta> GetRutas()
        {
            return Conexion.Query<Entidades.Distribucion.Ruta>("select idruta, descripcion from rutas order by idruta");
        }
    }
}
