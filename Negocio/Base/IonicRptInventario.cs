/*
 * Reports stock per warehouse and product with the product description, either for all warehouses
 * or for those of one branch.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    // El stock de cada almacen; centralizado: el de los almacenes de la sucursal.
    public class IonicRptInventario
    {
        /// <summary>
        /// Null branch: every warehouse.
        /// </summary>
        public List<Entidades.Reports.IonicRptInventario> GetInventario() { return GetInventarioCentralizado(null); }

        public List<Entidades.Reports.IonicRptInventario> GetInventarioCentralizado(string idSucursal)
        {
            // A stock row with no matching almacen has a null idsucursal, so it shows only in the
            // unfiltered report. A missing producto leaves descripcion null.
            return Conexion.Query<Entidades.Reports.IonicRptInventario>("select s.idalmacen, s.idproducto, p.descripcion, s.cantidad from stock s left join producto p using (idproducto) left join almacen a using (idalmacen) " +
                "where @p0::text is null or a.idsucursal = cast(@p0 as int) order by s.idalmacen, s.idproducto", idSucursal);
        }
    }
}
