/*
 * Inserts one inventory count row and writes the generated idregistro back onto the object; the
 * cast needs it to come back as a 64-bit integer.
 */
namespace Negocio.Inventario
{
    public class InventarioMovil
    {
        public void Save(Entidades.Inventario.InventarioMovil i)
        {
            i.IdRegistro = (long)Conexion.Scalar("insert into inventariomovil (idalmacen, idproducto, cantidad, fecha, idusuario) values (@p0, @p1, @p2, @p3, @p4) returning idregistro",
                i.IdAlmacen, i.IdProducto, i.Cantidad, i.Fecha, i.IdUsuario);
        }
    }
}
