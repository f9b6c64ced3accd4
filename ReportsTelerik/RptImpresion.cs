/*
 * Each constructor fills the report's Name and its text lines, then prints itself at once by
 * passing itself to ReportProcessor.PrintReport along with the printer name. Creating an instance
 * therefore prints it, and any printing failure comes out of the constructor. Name joins a prefix
 * with the printer or order id, so a printout for order 12 is named "Comanda_12".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Entidades.Base;
using Entidades.Reports;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace ReportsTelerik
{
    // Los documentos del restaurante: cada uno se imprime al crearlo en la impresora que se le da.
    public class RptTestComanda : Report
    {
        public RptTestComanda(ParametroMobil parametro, string impresora)
        {
            Name = "Prueba_" + impresora;
            Items.Add("PRUEBA DE IMPRESION");
            Items.Add("Impresora: " + impresora);
            Items.Add("Dispositivo: " + parametro.IdCodigo);
            // The invariant culture keeps the date digits the same whatever the server's locale
            // is, for example "10/03/2026 09:00".
            Items.Add("Fecha: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));
            new ReportProcessor().PrintReport(new InstanceReportSource { ReportDocument = this }, impresora);
        }
    }

    public class RptComanda : Report
    {
        public RptComanda(PedidoFood pedido, string impresora, List<RptPedidoFood> lineas)
        {
            Name = "Comanda_" + pedido.IdPedido;
            Items.Add("COMANDA");
            Items.Add("Pedido Nro: " + pedido.IdPedido + " - " + pedido.Descripcion);
            Items.Add("Vendedor: " + pedido.IdVendedor);
            foreach (var l in lineas)
                Items.Add(string.Format(CultureInfo.InvariantCulture, "{0:0.##} {1} {2}", l.Cantidad, l.DescripcionProducto, l.Descripcion));
            new ReportProcessor().PrintReport(new InstanceReportSource { ReportDocument = this }, impresora);
        }
    }

    public class RptCuenta : Report
    {
        public RptCuenta(ParFacturaLocal parametros, Company empresa, PedidoFood pedido, string impresora, List<RptPedidoFood> lineas)
        {
            var inv = CultureInfo.InvariantCulture;
            Name = "Cuenta_" + pedido.IdPedido;
            Items.Add(empresa.RazonSocial);
            Items.Add("NIT: " + empresa.Nit);
            Items.Add(parametros.NombreLocal);
            Items.Add(parametros.Direccion);
            Items.Add("CUENTA - Pedido Nro: " + pedido.IdPedido + " - " + pedido.Descripcion);
            foreach (var l in lineas)
                Items.Add(string.Format(inv, "{0:0.##} {1} x {2:0.00} = {3:0.00}", l.Cantidad, l.DescripcionProducto, l.Precio, l.Cantidad * l.Precio));
            // The total is worked out again from the lines rather than read from the order. An
            // empty list prints "TOTAL: 0.00".
            Items.Add(string.Format(inv, "TOTAL: {0:0.00}", lineas.Sum(l => l.Cantidad * l.Precio)));
            new ReportProcessor().PrintReport(new InstanceReportSource { ReportDocument = this }, impresora);
        }
    }
}
