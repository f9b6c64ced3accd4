/*
 * Keeps the purchase book in step for synchronization. Pending rows are read out by date and
 * invoice number. Inserts skip any row whose nit, authorization and invoice number already exist,
 * and a bulk update then flags every pending row as synchronized.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class LibroCompras
    {
        // Guarda las filas que aun no estan en el libro.
        public void SyncLibroCompras(List<Entidades.Base.LibroCompras> filas)
        {
            // Each row is its own statement on its own connection, so a failure part way leaves
            // the earlier rows stored.
            foreach (var f in filas)
                Conexion.Execute("insert into librocompras (autorizacion, nrofactura, fecha, nit, razonsocial, total, idsucursal) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6) on conflict (nit, autorizacion, nrofactura) do nothing",
                    f.Autorizacion, f.NroFactura, f.Fecha, f.Nit, f.RazonSocial, f.Total, f.IdSucursal);
        }

        public void ActualizarLibroComprasSync()
        {
            // Flags every pending row, including rows added after GetLibroComprasForSync read the
            // list.
            Conexion.Execute("update librocompras set sincronizado = true where not sincronizado");
        }

        public List<Entidades.Base.LibroCompras> GetLibroComprasForSync()
        {
            return Conexion.Query<Entidades.Base.LibroCompras>("select autorizacion, nrofactura, fecha, nit, razonsocial, total, idsucursal from librocompras where not sincronizado order by fecha, nrofactura");
        }
    }
}
