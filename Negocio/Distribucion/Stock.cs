/*
 * Returns the stock rows of one warehouse ordered by product, or null when the warehouse has none.
 */
using System.Collections.Generic;

namespace Negocio.Distribucion
{
    public class Stock
    {
        public List<Entidades.Distribucion.Stock> GetStock(int idAlmacen)
        {
            return Conexion.Query<Entidades.Distribucion.Stock>("select idalmacen, idproducto, cantidad from stock where idalmacen = @p0 order by idproducto", idAlmacen);
        }
    }
}
