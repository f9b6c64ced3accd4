/*
 * Checks the sync cycle for data posted by a point of sale: rows are posted, read back by the
 * ForSync route, marked as sent by the Actualizar route, and then are no longer listed.
 * LibroRoundTrip runs the same cycle for both ledgers, building each route from the ledger name,
 * which is also the table it empties. Local invoices travel as one object holding dosages, shifts,
 * invoices and detail lines, and the extra detail route adds lines to invoices already sent.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;
using static BridaRia.Tests.Service;

namespace BridaRia.Tests
{
    // Ledgers and local invoices posted by a point of sale, listed for sync, marked and no longer listed.
    public class SyncTests
    {
        [Theory]
        [InlineData("LibroVentas")]
        [InlineData("LibroCompras")]
        public async Task LibroRoundTrip(string libro)
        {
            Sql("delete from " + libro);
            // Total is 10 × nro, so row 2 carries 20, answered as 20.00.
            object Row(long nro) => new { Autorizacion = "2904001", NroFactura = nro, Fecha = new DateTime(2026, 3, 10), Nit = "111", RazonSocial = "ROSA", Total = 10 * nro, IdSucursal = 1 };
            Assert.Equal((200, "\"OK\""), await Send(HttpMethod.Post, $"api/{libro}/Synchronize{libro}", new[] { Row(1), Row(2) }));
            // Resending row 2 is accepted without adding a row, since the pending list afterwards
            // still has 2 entries.
            Assert.Equal(200, (await Send(HttpMethod.Post, $"api/{libro}/Synchronize{libro}", new[] { Row(2) })).Status);

            var (status, body) = await Get($"api/{libro}/Get{libro}ForSync");
            Assert.Equal(200, status);
            Assert.Equal(2, JsonSerializer.Deserialize<JsonElement[]>(body).Length);
            Assert.Contains("{\"Autorizacion\":\"2904001\",\"NroFactura\":2,\"Fecha\":\"2026-03-10T00:00:00\",\"Nit\":\"111\",\"RazonSocial\":\"ROSA\",\"Total\":20.00,\"IdSucursal\":1}", body);

            Assert.Equal((200, "\"OK\""), await Get($"api/{libro}/Actualizar{libro}Sync"));
            // Once marked, no row is pending, so the list answers 404.
            Assert.Equal(404, (await Get($"api/{libro}/Get{libro}ForSync")).Status);
        }

        [Fact]
        public async Task FacturasLocalesRoundTrip()
        {
            foreach (var t in new[] { "detfacturalocal", "facturalocal", "turnolocal", "dosificacion" })
                Sql("delete from " + t);
            var data = new
            {
                ListDosificaciones = new[] { new { IdDosificacion = 7, Autorizacion = "2904001", NroFactura = 2, FechaLimite = new DateTime(2026, 12, 31) } },
                ListTurnosLocales = new[] { new { IdTurno = 3, IdSucursal = 1, IdUsuario = 10, Fecha = new DateTime(2026, 3, 10) } },
                ListFacturas = new[] { new { IdFactura = 50, IdDosificacion = 7, NroFactura = 2, Fecha = new DateTime(2026, 3, 10), Nit = "111", RazonSocial = "ROSA", Total = 16.5, IdSucursal = 1, IdTurno = 3 } },
                ListDetFactura = new[] { new { IdFactura = 50, IdProducto = "A1", Cantidad = 3, Precio = 5.5 } }
            };
            // The dosage, shift, invoice and its first line are all posted in one request.
            Assert.Equal((200, "\"OK\""), await Send(HttpMethod.Post, "api/FacturaLocal/SynchronizeFacturas", data));
            // This line is added to invoice 50 after it was posted, so the pending detail holds A1
            // then B2.
            Assert.Equal((200, "\"OK\""), await Send(HttpMethod.Post, "api/FacturaLocal/SynchronizeDetFacturas", new[] { new { IdFactura = 50, IdProducto = "B2", Cantidad = 1, Precio = 0 } }));

            var body = (await Get("api/FacturaLocal/GetFacturasLocalForSync")).Body;
            Assert.Contains("\"ListDosificaciones\":[{\"IdDosificacion\":7,\"Autorizacion\":\"2904001\"", body);
            Assert.Contains("\"ListTurnosLocales\":[{\"IdTurno\":3,", body);
            Assert.Contains("\"ListFacturas\":[{\"IdFactura\":50,\"IdDosificacion\":7,\"NroFactura\":2,", body);
            Assert.Contains("\"ListDetFactura\":[{\"IdFactura\":50,\"IdProducto\":\"A1\",\"Cantidad\":3.00,\"Precio\":5.50},{\"IdFactura\":50,\"IdProducto\":\"B2\"", body);

            Assert.Equal((200, "\"OK\""), await Get("api/FacturaLocal/ActualizarFacturasSync"));
            // Once marked, the local invoice sync answers an object with all four lists null
            // rather than a 404.
            Assert.Equal("{\"ListDosificaciones\":null,\"ListTurnosLocales\":null,\"ListFacturas\":null,\"ListDetFactura\":null}", (await Get("api/FacturaLocal/GetFacturasLocalForSync")).Body);
        }

        [Fact]
        public async Task NoDetailLinesAreRefused()
        {
            // An empty detail array is refused with 404 and a quoted message.
            Assert.Equal((404, "\"NO DATA SENDING\""), await Send(HttpMethod.Post, "api/FacturaLocal/SynchronizeDetFacturas", new object[0]));
        }
    }
}
