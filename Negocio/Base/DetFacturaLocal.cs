/*
 * Writes invoice lines received from the local point of sale, and reads back the lines whose
 * sincronizado flag is still false.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class DetFacturaLocal
    {
        public void SyncDetFacturaLocal(List<Entidades.Base.DetFacturaLocal> detalle)
        {
            // Runs one insert per line. A line whose idfactura and idproducto pair already exists
            // is skipped, not updated, so sending the same batch again changes nothing. An empty
            // list does nothing.
            foreach (var d in detalle)
                Conexion.Execute("insert into detfacturalocal (idfactura, idproducto, cantidad, precio) values (@p0, @p1, @p2, @p3) on conflict (idfactura, idproducto) do nothing",
                    d.IdFactura, d.IdProducto, d.Cantidad, d.Precio);
        }

        public List<Entidades.Base.DetFacturaLocal> GetDetFacturaLocalForSync()
        {
            return Conexion.Query<Entidades.Base.DetFacturaLocal>("select idfactura, idproducto, cantidad, precio from detfacturalocal where not sincronizado order by idfactura, idproducto");
        }
    }
}
