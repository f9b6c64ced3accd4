/*
 * Handles transfers between warehouses. It lists those sent to a warehouse and not yet
 * consolidated, saves a new one with its lines, and marks one consolidated so it leaves that list.
 */
using System;
using System.Collections.Generic;
using Entidades.Distribucion;

namespace Negocio.Distribucion
{
    public class Traspaso
    {
        // Los traspasos al almacen que el movil aun no consolido.
        public List<Entidades.Distribucion.Traspaso> ListByAlmacen(int idAlmacen, params Enum[] relaciones)
        {
            var list = Conexion.Query<Entidades.Distribucion.Traspaso>("select idtraspaso, descripcion, idalmacenorigen, idalmacendestino, fecha from traspaso where idalmacendestino = @p0 and not consolidado order by idtraspaso", idAlmacen);
            // Lines are loaded only when relTraspaso.cDetTraspaso is among the flags and some
            // transfer exists. A transfer with no lines gets a null Detalle, since Query returns
            // null.
            if (list != null && Array.IndexOf(relaciones, relTraspaso.cDetTraspaso) >= 0)
                foreach (var t in list)
                    t.Detalle = Conexion.Query<DetTraspaso>("select idtraspaso, idproducto, cantidad from dettraspaso where idtraspaso = @p0", t.IdTraspaso);
            return list;
        }

        // Guarda el traspaso de la empresa con su detalle y le pone el IdTraspaso generado.
        public void Save(Entidades.Distribucion.Traspaso t, Entidades.Base.Company empresa)
        {
            // The header goes first so its generated key, read back as a 64-bit integer, can be
            // written on every line. Each insert uses its own connection, so a failing line leaves
            // the header and earlier lines stored.
            t.IdTraspaso = (long)Conexion.Scalar("insert into traspaso (descripcion, idalmacenorigen, idalmacendestino, fecha, idempresa) values (@p0, @p1, @p2, @p3, @p4) returning idtraspaso",
                t.Descripcion, t.IdAlmacenOrigen, t.IdAlmacenDestino, t.Fecha, empresa.IdEmpresa);
            foreach (var d in t.Detalle)
                Conexion.Execute("insert into dettraspaso (idtraspaso, idproducto, cantidad) values (@p0, @p1, @p2)", t.IdTraspaso, d.IdProducto, d.Cantidad);
        }

        public void ConsolidarTraspaso(Entidades.Distribucion.Traspaso t)
        {
            Conexion.Execute("update traspaso set consolidado = true where idtraspaso = @p0", t.IdTraspaso);
        }
    }
}
