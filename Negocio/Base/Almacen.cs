/*
 * Lists every warehouse from the almacen table in idalmacen order through Conexion.Query.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class Almacen
    {
        public List<Entidades.Base.Almacen> GetAlmacenes()
        {
            return Conexion.Query<Entidades.Base.Almacen>("select idalmacen, descripcion, idsucursal from almacen order by idalmacen");
        }
    }
}
