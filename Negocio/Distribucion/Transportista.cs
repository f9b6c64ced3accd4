/*
 * Lists carriers by id with their name, or null when there are none.
 */
using System.Collections.Generic;

namespace Negocio.Distribucion
{
    public class Transportista
    {
        public List<Entidades.Distribucion.Transportista> ListTransportistas()
        {
            return Conexion.Query<Entidades.Distribucion.Transportista>("select idtransportista, nombre from transportista order by idtransportista");
        }
    }
}
