/*
 * Stores a purchase in compra, writes the generated idcompra back onto the object, then adds one
 * detcompra row per line using that id. Each insert runs on its own connection.
 */
namespace Negocio.Inventario
{
    public class Compra
    {
        // Guarda la compra con su detalle y le pone el IdCompra generado.
        public void Save(Entidades.Inventario.Compra c)
        {
            c.IdCompra = (long)Conexion.Scalar("insert into compra (idsucursal, idproveedor, fecha, total) values (@p0, @p1, @p2, @p3) returning idcompra",
                c.IdSucursal, c.IdProveedor, c.Fecha, c.Total);
            foreach (var d in c.Detalle)
                Conexion.Execute("insert into detcompra (idcompra, idproducto, cantidad, precio) values (@p0, @p1, @p2, @p3)",
                    c.IdCompra, d.IdProducto, d.Cantidad, d.Precio);
        }
    }
}
