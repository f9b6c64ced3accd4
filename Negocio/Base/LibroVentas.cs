/*
 * Keeps the sales book in step for synchronization. Pending rows are read out and received rows
 * are inserted. A row that repeats an authorization and invoice number is skipped whatever its
 * nit, and a bulk update flags all pending rows.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class LibroVentas
    {
        // Guarda las filas que aun no estan en el libro.
        public void SyncLibroVentas(List<Entidades.Base.LibroVentas> filas)
        {
            // Each row runs on a separate connection, so a failure stops the loop with the earlier
            // rows already stored.
            foreach (var f in filas)
                Conexion.Execute("insert into libroventas (autorizacion, nrofactura, fecha, nit, razonsocial, total, idsucursal) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6) on conflict (autorizacion, nrofactura) do nothing",
                    f.Autorizacion, f.NroFactura, f.Fecha, f.Nit, f.RazonSocial, f.Total, f.IdSucursal);
        }

        public void ActualizarLibroVentasSync()
        {
            Conexion.Execute("update libroventas set sincronizado = true where not sincronizado");
        }

        public List<Entidades.Base.LibroVentas> GetLibroVentasForSync()
        {
            return Conexion.Query<Entidades.Base.LibroVentas>("select autorizacion, nrofactura, fecha, nit, razonsocial, total, idsucursal from libroventas where not sincronizado order by fecha, nrofactura");
        }
    }
}
