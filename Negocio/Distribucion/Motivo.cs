/*
 * Lists the reasons in motivos by id with their description, or null when there are none.
 */
using System.Collections.Generic;

namespace Negocio.Distribucion
{
    public class Motivo
    {
        public List<Entidades.Distribucion.Motivo> ListAll()
        {
            return Conexion.Query<Entidades.Distribucion.Motivo>("select idmotivo, descripcion from motivos order by idmotivo");
        }
    }
}
