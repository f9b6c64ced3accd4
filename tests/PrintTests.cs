/*
 * Checks printing, where each printer is a folder of the spool directory and a printout is a file
 * written into it. Printers recreates the spool with exactly the named folders, and Printed reads
 * every file of one folder back as Latin-1 text. Menu seeds three active products routed to
 * cocina, bar and sotano; sotano never gets a folder, which drives the missing-printer paths.
 * Order builds the posted order for seller 10 and table MESA 4, and the printouts are searched for
 * the parenthesised lines they contain.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using static BridaRia.Tests.Service;

namespace BridaRia.Tests
{
    // Printers are the folders of the spool (the service's PrinterSpool setting).
    public class PrintTests
    {
        /// <summary>
        /// BRIDARIA_SPOOL overrides the spool path, which must be the same folder the service
        /// prints into.
        /// </summary>
        static readonly string Spool = Environment.GetEnvironmentVariable("BRIDARIA_SPOOL") ?? "/var/spool/bridaria";

        /// <summary>
        /// Deletes the whole spool first, so called with no names it leaves no printer at all.
        /// </summary>
        static void Printers(params string[] names)
        {
            if (Directory.Exists(Spool))
                Directory.Delete(Spool, true);
            foreach (var name in names)
                Directory.CreateDirectory(Path.Combine(Spool, name));
        }

        static string[] Printed(string printer) =>
            Directory.GetFiles(Path.Combine(Spool, printer)).Select(f => Encoding.Latin1.GetString(File.ReadAllBytes(f))).ToArray();

        /// <summary>
        /// Each tuple's Nota becomes the line's Descripcion, which the printout places after the
        /// product name, as in (2 PIQUE sin picante).
        /// </summary>
        static object Order(params (string Id, string Nota, int Cantidad, int Precio)[] lines) => new
        {
            IdPedido = 9, IdVendedor = 10, Descripcion = "MESA 4",
            CollectionDetailOrder = lines.Select(l => new { IdProducto = l.Id, Descripcion = l.Nota, l.Cantidad, l.Precio })
        };

        static void Menu()
        {
            Sql("delete from productolocal");
            Sql("insert into productolocal (idproducto, descripcion, impresora, precio, estado) values ('1', @p0, 'cocina', 30, 1), ('2', @p1, 'bar', 15, 1), ('3', @p2, 'sotano', 20, 1)", "PIQUE", "CERVEZA", "VINO");
        }

        // The company and the local that head a bill.
        static void Heading()
        {
            Company(1, "PATIO SRL", "1020304");
            Sql("delete from parfacturalocal");
            Sql("insert into parfacturalocal (idparametro, nombrelocal, direccion) values (1, @p0, @p1)", "EL PATIO", "AV. BOLIVAR 12");
        }

        [Fact]
        public async Task TestPageGoesToEachComandaPrinter()
        {
            Printers("cocina", "bar");
            Sql("delete from comandalocal");
            Sql("insert into comandalocal (idcomanda, descripcion, impresora) values ('01', @p0, 'cocina'), ('02', @p1, 'bar')", "COCINA", "BAR");
            // The test page answers 201 with the device id as a quoted string.
            Assert.Equal((201, "\"IMEI-1\""), await Send(HttpMethod.Post, "api/print/test/", new { IdCodigo = "IMEI-1" }));
            Assert.Equal(400, (await Send(HttpMethod.Post, "api/print/test/", new { IdCodigo = "IMEI-1", Estado = "x" })).Status);
            // Each comanda printer must hold exactly one file, naming that printer.
            foreach (var printer in new[] { "cocina", "bar" })
                Assert.Contains("(Impresora: " + printer + ")", Assert.Single(Printed(printer)));
        }

        [Fact]
        public async Task ComandaGoesToThePrinterOfEachProductAndAMissingPrinterLeavesAnError()
        {
            Printers("cocina", "bar");
            Menu();
            Sql("delete from notificacionlocal");
            // Product 3 goes to sotano, which has no folder; the order is still answered 201 with
            // "1" while the other lines print.
            Assert.Equal((201, "\"1\""), await Send(HttpMethod.Post, "api/print", Order(("1", "sin picante", 2, 30), ("2", "", 3, 15), ("3", "", 1, 20))));
            var cocina = Assert.Single(Printed("cocina"));
            Assert.Contains("(2 PIQUE sin picante)", cocina);
            Assert.DoesNotContain("CERVEZA", cocina);
            Assert.Contains("(3 CERVEZA )", Assert.Single(Printed("bar")));
            // The missing printer leaves one ERROR notification for seller 10 with state 1, naming
            // order 9, its table and the printer.
            Assert.Equal("No se pudo imprimir la comanda del Pedido #9 - (MESA 4)Impresora:sotano",
                Sql("select descripcion from notificacionlocal where idusuario = 10 and tipo = 'ERROR' and estado = 1"));
        }

        [Fact]
        public async Task CuentaHoldsTheCompanyTheLocalAndEveryPricedLine()
        {
            Printers("caja");
            Menu();
            Heading();
            Assert.Equal((201, "\"1\""), await Send(HttpMethod.Post, "api/print/cuenta/caja/", Order(("1", "", 2, 30), ("2", "", 3, 15))));
            var cuenta = Assert.Single(Printed("caja"));
            // Each line is quantity × price, 2 × 30 = 60.00 and 3 × 15 = 45.00, and the total is
            // 60 + 45 = 105.00, under the company and local headings.
            foreach (var s in new[] { "(PATIO SRL)", "(NIT: 1020304)", "(EL PATIO)", "(AV. BOLIVAR 12)", "(2 PIQUE x 30.00 = 60.00)", "(3 CERVEZA x 15.00 = 45.00)", "(TOTAL: 105.00)" })
                Assert.Contains(s, cuenta);
        }

        [Fact]
        public async Task EachPrintErrorIsAddedToTheDayLog()
        {
            // The service runs in .run/, where the Windows path of the log is one file name.
            var log = Path.Combine(AppContext.BaseDirectory, "../../../../.run", "C:\\Logs\\Log-" + DateTime.Today.ToString("MM-dd-yyyy") + ".txt");
            // File.Delete does not fail on a missing file, and removing it leaves only this test's
            // entries in the log.
            File.Delete(log);
            // With no printer folders, both the comanda to sotano and the bill to caja fail, and
            // each failure must be appended to the same day's log.
            Printers();
            Menu();
            Heading();
            await Send(HttpMethod.Post, "api/print", Order(("3", "", 1, 20)));
            await Send(HttpMethod.Post, "api/print/cuenta/caja/", Order(("1", "", 2, 30)));
            var text = File.ReadAllText(log);
            Assert.Contains("Impresora no encontrada: sotano", text);
            Assert.Contains("Impresora no encontrada: caja", text);
        }

        [Fact]
        public async Task ImprimirListsTheComandaPrintersAndTheHostPrinters()
        {
            Printers("bar", "cocina");
            Sql("delete from comandalocal");
            Sql("insert into comandalocal (idcomanda, descripcion, impresora) values ('01', @p0, 'cocina')", "COCINA");
            // The comanda printers come first, followed by one Servidor entry with id 00 for each
            // spool folder.
            var (status, body) = await Get("api/comandalocal/list/imprimir");
            Assert.Equal(200, status);
            Assert.Equal("[{\"IdComanda\":\"01\",\"Descripcion\":\"COCINA\",\"Impresora\":\"cocina\"}," +
                "{\"IdComanda\":\"00\",\"Descripcion\":\"Servidor\",\"Impresora\":\"bar\"},{\"IdComanda\":\"00\",\"Descripcion\":\"Servidor\",\"Impresora\":\"cocina\"}]", body);
        }
    }
}
