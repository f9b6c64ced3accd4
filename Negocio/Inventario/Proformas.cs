/*
 * Stores a proforma header, writes the generated idproforma back, then inserts one detproforma row
 * per line with that id. Each statement runs on its own connection.
 */
namespace Negocio.Inventario
{
    public class Proformas
    {
        // Guarda la proforma con su detalle y le pone el IdProforma generado.
        public void Save(Entidades.Inventario.Proformas p)
        {
            p.IdProforma = (long)Conexion.Scalar("insert into proforma (idcliente, idvendedor, fecha, total) values (@p0, @p1, @p2, @p3) returning idproforma",
                p.IdCliente, p.IdVendedor, p.Fecha, p.Total);
            foreach (var d in p.Detalle)
                Conexion.Execute("insert into detproforma (idproforma, idproducto, cantidad, precio) values (@p0, @p1, @p2, @p3)",
                    p.IdProforma, d.IdProducto, d.Cantidad, d.Precio);
        }
    }
}
