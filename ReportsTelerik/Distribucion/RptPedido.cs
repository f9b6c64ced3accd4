/*
 * Builds the printed document of a mobile order as a Telerik report, adding one text item per line
 * of the document. The three subclasses differ only in their title and the unit shown on each
 * line.
 */
using System.Globalization;
using Entidades.Distribucion;

namespace ReportsTelerik.Distribucion
{
    // El documento de un pedido: titulo, numero, fecha, cliente, lineas y total.
    public abstract class RptPedido : Telerik.Reporting.Report
    {
        protected RptPedido(string titulo, string unidad, PedidoMovil pedido)
        {
            var inv = CultureInfo.InvariantCulture;
            // Spaces in the title become underscores, so a NOTA DE VENTA for order 15 is named
            // NOTA_DE_VENTA_15.
            Name = titulo.Replace(' ', '_') + "_" + pedido.IdPedido;
            Items.Add(titulo);
            Items.Add("Pedido Nro: " + pedido.IdPedido);
            Items.Add("Fecha: " + pedido.Fecha.ToString("dd/MM/yyyy", inv));
            // Shows the client id when the client relation was not loaded; lines fall back to the
            // product id the same way.
            Items.Add("Cliente: " + (pedido.Cliente != null ? pedido.Cliente.Nombre : pedido.IdCliente));
            // Uses invariant culture with two decimals: 2.5 kg at 10 prints "2.50 kg <product> x
            // 10.00 = 25.00".
            foreach (var d in pedido.Detalle)
                Items.Add(string.Format(inv, "{0:0.00} {1} {2} x {3:0.00} = {4:0.00}", d.Cantidad, unidad,
                    d.Producto != null ? d.Producto.Descripcion : d.IdProducto, d.Precio, d.Cantidad * d.Precio));
            // Prints the stored pedido.Total, not a sum of the line amounts above.
            Items.Add(string.Format(inv, "TOTAL: {0:0.00}", pedido.Total));
        }
    }

    public class RptFactura : RptPedido
    {
        public RptFactura(PedidoMovil pedido) : base("FACTURA", "u.", pedido) { }
    }

    public class RptNota : RptPedido
    {
        public RptNota(PedidoMovil pedido) : base("NOTA DE VENTA", "u.", pedido) { }
    }

    public class RptNotaAvicola : RptPedido
    {
        public RptNotaAvicola(PedidoMovil pedido) : base("NOTA DE VENTA AVICOLA", "kg", pedido) { }
    }
}
