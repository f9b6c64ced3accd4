/*
 * Reads and writes mobile orders in pedidomovil and their lines in detpedidomovil. Each read
 * fetches the headers with one query and passes them to Fill. Fill always loads each order's lines
 * and, as the relation flags ask, the client, seller, carrier, assigned seller and each line's lot
 * and product, every one with its own query. Save writes the header first and uses its generated
 * id for every line.
 */
using System;
using System.Collections.Generic;
using Entidades.Distribucion;

namespace Negocio.Base
{
    public class PedidoMobil
    {
        private const string Select = "select idpedido, idvendedor, idcliente, idtransportista, fecha, estado, total from pedidomovil ";

        /// <summary>
        /// The seller id is cast to int by the database, and the day range is inclusive because
        /// fecha is cut to a date.
        /// </summary>
        public List<PedidoMovil> listByMap(string vendedor, string estado, string fechaInicio, string fechaFin, Enum[] relaciones)
        {
            return Fill(Conexion.Query<PedidoMovil>(Select + "where idvendedor = cast(@p0 as int) and estado = @p1 and fecha::date between cast(@p2 as date) and cast(@p3 as date) order by idpedido",
                vendedor, estado, fechaInicio, fechaFin), relaciones);
        }

        public List<PedidoMovil> listByMapAnalitico(string fechaInicio, string fechaFin, Enum[] relaciones)
        {
            return Fill(Conexion.Query<PedidoMovil>(Select + "where fecha::date between cast(@p0 as date) and cast(@p1 as date) order by idpedido", fechaInicio, fechaFin), relaciones);
        }

        public List<PedidoMovil> listByMapTransportista(string transportista, string estado, string fechaInicio, string fechaFin, Enum[] relaciones)
        {
            return Fill(Conexion.Query<PedidoMovil>(Select + "where idtransportista = cast(@p0 as int) and estado = @p1 and fecha::date between cast(@p2 as date) and cast(@p3 as date) order by idpedido",
                transportista, estado, fechaInicio, fechaFin), relaciones);
        }

        // Los pedidos del transportista que usa el dispositivo (IMEI).
        public List<PedidoMovil> listByTransportista(string imei, Enum[] relaciones)
        {
            // Finds the carrier through the user assigned to the device code. An unknown code
            // makes the subquery null, so no order matches.
            return Fill(Conexion.Query<PedidoMovil>(Select + "where idtransportista = (select idusuario from parametromobil where idcodigo = @p0) order by idpedido", imei), relaciones);
        }

        public PedidoMovil Search(long idPedido, Enum[] relaciones)
        {
            // Fill hands back the null list when the id does not exist, so the result is null;
            // otherwise the single row is returned.
            var list = Fill(Conexion.Query<PedidoMovil>(Select + "where idpedido = @p0", idPedido), relaciones);
            return list == null ? null : list[0];
        }

        // Guarda el pedido con su detalle y le pone el IdPedido generado.
        public void Save(PedidoMovil p)
        {
            // The header must go first because every line needs the generated idpedido, which must
            // come back as a 64-bit integer for the cast. Each statement uses its own connection,
            // so a failing line leaves the header and earlier lines stored.
            p.IdPedido = (long)Conexion.Scalar("insert into pedidomovil (idvendedor, idcliente, idtransportista, fecha, estado, total) values (@p0, @p1, @p2, @p3, @p4, @p5) returning idpedido",
                p.IdVendedor, p.IdCliente, p.IdTransportista, p.Fecha, p.Estado, p.Total);
            foreach (var d in p.Detalle)
                Conexion.Execute("insert into detpedidomovil (idpedido, idproducto, idlote, cantidad, precio) values (@p0, @p1, @p2, @p3, @p4)",
                    p.IdPedido, d.IdProducto, d.IdLote, d.Cantidad, d.Precio);
        }

        public void AnularPedido(PedidoMovil p)
        {
            // Changes only the status text; lines and total stay as stored.
            Conexion.Execute("update pedidomovil set estado = 'ANULADO' where idpedido = @p0", p.IdPedido);
        }

        // Llena el detalle de cada pedido y los objetos relacionados que se piden.
        private List<PedidoMovil> Fill(List<PedidoMovil> pedidos, Enum[] relaciones)
        {
            // Copied to a list so Contains can test flags of both relPedidoMovil and
            // relDetPedidoMovil passed in one array.
            var rel = new List<Enum>(relaciones);
            // A null list from Query is looped over as empty, and the null itself is what is
            // returned.
            foreach (var p in pedidos ?? new List<PedidoMovil>())
            {
                if (rel.Contains(relPedidoMovil.Cliente))
                    p.Cliente = new Clientes().Search(p.IdCliente);
                if (rel.Contains(relPedidoMovil.Distribuidor))
                    p.Distribuidor = new Vendedor().Search(p.IdVendedor);
                if (rel.Contains(relPedidoMovil.Transporte))
                    p.Transporte = Conexion.First<Transportista>("select idtransportista, nombre from transportista where idtransportista = @p0", p.IdTransportista);
                if (rel.Contains(relPedidoMovil.AsignadoTransporte))
                    p.AsignadoTransporte = new Vendedor().Search(p.IdTransportista);
                if (rel.Contains(relPedidoMovil.ClienteOff))
                    p.ClienteOff = new ClientesResumido().Search(p.IdCliente);
                // Lines are loaded whatever the flags, and a missing set becomes an empty list.
                // With flags Cliente and Producto, an order of 3 lines costs one client query, one
                // line query and 3 product queries.
                p.Detalle = Conexion.Query<DetPedidoMovil>("select idproducto, idlote, cantidad, precio from detpedidomovil where idpedido = @p0", p.IdPedido) ?? new List<DetPedidoMovil>();
                foreach (var d in p.Detalle)
                {
                    if (rel.Contains(relDetPedidoMovil.Lote))
                        d.Lote = Conexion.First<Lote>("select idlote, idproducto, fechavencimiento from lote where idlote = @p0", d.IdLote);
                    if (rel.Contains(relDetPedidoMovil.Producto))
                        d.Producto = new Product().SearchById(d.IdProducto);
                }
            }
            return pedidos;
        }
    }
}
