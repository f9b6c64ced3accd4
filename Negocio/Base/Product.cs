/*
 * Reads products from producto: all of them, those with a stock row in one warehouse, or one by
 * id. Lists are null when empty, and SearchById is null when the id is absent.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class Product
    {
        public List<Entidades.Base.Product> listAll()
        {
            return Conexion.Query<Entidades.Base.Product>("select idproducto, descripcion, precio from producto order by idproducto");
        }

        // Los productos con stock en el almacen.
        public List<Entidades.Base.Product> listByAlmacen(int idAlmacen)
        {
            // A product appears once per matching stock row, and rows are not filtered by
            // quantity.
            return Conexion.Query<Entidades.Base.Product>("select p.idproducto, p.descripcion, p.precio from producto p join stock s on s.idproducto = p.idproducto where s.idalmacen = @p0 order by p.idproducto", idAlmacen);
        }

        public Entidades.Base.Product SearchById(string idProducto)
        {
            return Conexion.First<Entidades.Base.Product>("select idproducto, descripcion, precio from producto where idproducto = @p0", idProducto);
        }
    }
}
