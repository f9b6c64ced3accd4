/*
 * Lists branches by id with their description, or null when there are none.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class Sucursal
    {
        public List<Entidades.Base.Sucursal> GetSucursales()
        {
            return Conexion.Query<Entidades.Base.Sucursal>("select idsucursal, descripcion from sucursal order by idsucursal");
        }
    }
}
