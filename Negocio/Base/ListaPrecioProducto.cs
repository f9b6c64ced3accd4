/*
 * Reads price list rows, either all of them or those of one warehouse, ordered by list then
 * product. Both return null when nothing matches.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class ListaPrecioProducto
    {
        public List<Entidades.Base.ListaPrecioProducto> ListAll()
        {
            return Conexion.Query<Entidades.Base.ListaPrecioProducto>("select idlista, idproducto, idalmacen, precio from listaprecioproducto order by idlista, idproducto");
        }

        public List<Entidades.Base.ListaPrecioProducto> listAllByIdAlmacen(int idAlmacen)
        {
            return Conexion.Query<Entidades.Base.ListaPrecioProducto>("select idlista, idproducto, idalmacen, precio from listaprecioproducto where idalmacen = @p0 order by idlista, idproducto", idAlmacen);
        }
    }
}
