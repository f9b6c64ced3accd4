/*
 * Keeps the local product table. It lists products by status, finds one by id, and upserts
 * products received from elsewhere.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class ProductLocal
    {
        public List<Entidades.Base.ProductLocal> lstProducts(string estado)
        {
            // estado arrives as text and is cast to int by the database, so a non-numeric value
            // makes the query fail.
            return Conexion.Query<Entidades.Base.ProductLocal>("select idproducto, descripcion, impresora, precio, estado from productolocal where estado = cast(@p0 as int) order by idproducto", estado);
        }

        public Entidades.Base.ProductLocal SearchById(string idProducto)
        {
            return Conexion.First<Entidades.Base.ProductLocal>("select idproducto, descripcion, impresora, precio, estado from productolocal where idproducto = @p0", idProducto);
        }

        // Inserta el producto o, si ya existe, lo actualiza.
        public void Sync(Entidades.Base.ProductLocal p)
        {
            // On a repeated idproducto every other column is overwritten with the incoming values.
            // Calling Sync twice with one product leaves a single row holding the latest data.
            Conexion.Execute("insert into productolocal (idproducto, descripcion, impresora, precio, estado) values (@p0, @p1, @p2, @p3, @p4) " +
                "on conflict (idproducto) do update set descripcion = excluded.descripcion, impresora = excluded.impresora, precio = excluded.precio, estado = excluded.estado",
                p.IdProducto, p.Descripcion, p.Impresora, p.Precio, p.Estado);
        }
    }
}
