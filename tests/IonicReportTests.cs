/*
 * Checks the mobile report routes against one fixed set of documents that Documents writes through
 * the service's own posting routes, so the reports read rows stored the way clients store them.
 * The seed holds two purchases (branch 1 for 100, branch 2 for 40), two ledger sales (branch 1 for
 * 30, branch 2 for 70), two pending orders by seller 10 of branch 2 (25 and 75 on 8 March) and one
 * local invoice for 12 under dosage 7. The report kind (Comercial, Distribucion), the scope (Local
 * or Centralizado plus a branch id) and the date range are path segments. An empty result answers
 * 404 with the same quoted message on every route checked.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;
using static BridaRia.Tests.Service;

namespace BridaRia.Tests
{
    // Mobile reports computed from documents posted through the other routes.
    public class IonicReportTests
    {
        /// <summary>
        /// Covers all of March 2026, so every seeded document, dated 5 to 9 March, falls inside it.
        /// </summary>
        const string Dates = "2026-03-01/2026-03-31";

        static async Task Documents()
        {
            // Empties every table the seed or the reports touch, so counts and totals come only
            // from what this method posts.
            foreach (var t in new[] { "detcompra", "compra", "libroventas", "detpedidomovil", "pedidomovil", "vendedor", "detfacturalocal", "facturalocal", "dosificacion", "stock", "almacen", "producto" })
                Sql("delete from " + t);
            Company();
            // Seller 10 belongs to branch 2, so the Distribucion reports count both orders under
            // Centralizado/2 and none under Centralizado/1.
            Sql("insert into vendedor (idvendedor, nombre, idsucursal) values (10, @p0, 2)", "ANA");
            // Branch 1 gets a purchase of 100 and branch 2 one of 40, giving 140 in all under
            // Local/0 and 40 under Centralizado/2.
            foreach (var (sucursal, total) in new[] { (1, 100), (2, 40) })
                await Send(HttpMethod.Post, "api/compra", new { IdSucursal = sucursal, IdProveedor = "P9", Fecha = new DateTime(2026, 3, 5), Total = total, Detalle = new object[0] });
            // Two sales on the ledger, 30 in branch 1 and 70 in branch 2, feed the Comercial sales
            // reports.
            await Send(HttpMethod.Post, "api/LibroVentas/SynchronizeLibroVentas", new[] {
                new { Autorizacion = "29", NroFactura = 1, Fecha = new DateTime(2026, 3, 6), Nit = "111", RazonSocial = "ROSA", Total = 30, IdSucursal = 1 },
                new { Autorizacion = "29", NroFactura = 2, Fecha = new DateTime(2026, 3, 7), Nit = "222", RazonSocial = "LUZ", Total = 70, IdSucursal = 2 } });
            // Both orders share the date 2026-03-08, so the daily summary has one day with 2
            // records totalling 100.
            foreach (var total in new[] { 25, 75 })
                await Send(HttpMethod.Post, "api/pedidomovil/", new { IdVendedor = 10, IdCliente = "C1", Fecha = new DateTime(2026, 3, 8), Estado = "PENDIENTE", Total = total, Detalle = new object[0] });
            // The invoice names dosage 7, and the invoices report reads the authorisation from
            // that dosage rather than from the invoice.
            await Send(HttpMethod.Post, "api/FacturaLocal/SynchronizeFacturas", new
            {
                ListDosificaciones = new[] { new { IdDosificacion = 7, Autorizacion = "2904001", NroFactura = 1, FechaLimite = new DateTime(2026, 12, 31) } },
                ListFacturas = new[] { new { IdFactura = 50, IdDosificacion = 7, NroFactura = 1, Fecha = new DateTime(2026, 3, 9), Nit = "333", RazonSocial = "SOL", Total = 12, IdSucursal = 1 } }
            });
        }

        [Fact]
        public async Task ComprasListsThePurchasesBetweenTheDates()
        {
            await Documents();
            var (status, body) = await Get("api/ionicreports/compras/Local/0/" + Dates);
            Assert.Equal(200, status);
            Assert.Equal(2, JsonSerializer.Deserialize<JsonElement[]>(body).Length);
            // An April range matches none of the March documents, so the list answers 404 rather
            // than an empty array.
            Assert.Equal(404, (await Get("api/ionicreports/compras/Local/0/2026-04-01/2026-04-30")).Status);
        }

        [Fact]
        public async Task CentralizadoFiltersByBranch()
        {
            await Documents();
            // Local/0 adds both branches, 100 + 40 = 140, while Centralizado/2 keeps only branch
            // 2's purchase of 40; totals are written with two decimals.
            Assert.Equal("{\"Registros\":2,\"Total\":140.00,\"Transacciones\":2}", (await Get("api/ionicreports/comprastotal/Local/0/" + Dates)).Body);
            Assert.Equal("{\"Registros\":1,\"Total\":40.00,\"Transacciones\":1}", (await Get("api/ionicreports/comprastotal/Centralizado/2/" + Dates)).Body);
        }

        [Fact]
        public async Task VentasComercialListsTheSalesLedger()
        {
            await Documents();
            var body = (await Get($"api/ionicreports/ventas/Comercial/{Dates}/Centralizado/2")).Body;
            // Only the branch 2 ledger sale survives the filter, and its NroFactura is answered as
            // Numero with Tipo set to the report kind.
            Assert.Equal("[{\"Tipo\":\"Comercial\",\"Numero\":2,\"Fecha\":\"2026-03-07T00:00:00\",\"Cliente\":\"LUZ\",\"Total\":70.00,\"IdSucursal\":2}]", body);
        }

        [Fact]
        public async Task VentasDistribucionNamesTheClientOrGivesTheIdWithoutOne()
        {
            await Documents();
            // C1 gets a name and the 75 order is moved to C9, which has no client row, so the
            // report must fall back to the raw id for that one.
            Sql("delete from cliente");
            Sql("insert into cliente (idcliente, nombre) values ('C1', @p0)", "ROSA PEREZ");
            Sql("update pedidomovil set idcliente = 'C9' where total = 75");
            var body = (await Get($"api/ionicreports/ventas/Distribucion/{Dates}/Local/0")).Body;
            Assert.Contains("\"Cliente\":\"ROSA PEREZ\",\"Total\":25.00", body);
            Assert.Contains("\"Cliente\":\"C9\",\"Total\":75.00", body);
            Assert.Equal(2, JsonSerializer.Deserialize<JsonElement[]>((await Get($"api/ionicreports/ventas/Distribucion/{Dates}/Centralizado/2")).Body).Length);
            Assert.Equal(404, (await Get($"api/ionicreports/ventas/Distribucion/{Dates}/Centralizado/1")).Status);
        }

        /// <summary>
        /// Each case has nothing to show: Otro and Nada are not report kinds, the April ranges hold
        /// no documents and branch 99 has no warehouse.
        /// </summary>
        [Theory]
        [InlineData("ventas/Otro/" + Dates + "/Local/0")]
        [InlineData("ventastotal/Nada/" + Dates + "/Local/0")]
        [InlineData("resumen/Local/2026-04-01/2026-04-30/Local")]
        [InlineData("facturas/Local/2026-04-01/2026-04-30/Local/0")]
        [InlineData("inventario/Centralizado/99")]
        public async Task AReportWithNothingToShowAnswersNotFound(string report)
        {
            await Documents();
            Assert.Equal((404, "\"No existen registros\""), await Get("api/ionicreports/" + report));
        }

        [Fact]
        public async Task VentasTotalDistribucionAddsUpTheOrdersButNotTheAnnulledOnes()
        {
            await Documents();
            // Annulling the 75 order leaves 1 record totalling 25, so ANULADO orders are excluded
            // from the sum.
            Sql("update pedidomovil set estado = 'ANULADO' where total = 75");
            Assert.Equal("{\"Registros\":1,\"Total\":25.00,\"Transacciones\":1}", (await Get($"api/ionicreports/ventastotal/Distribucion/{Dates}/Local/0")).Body);
        }

        [Fact]
        public async Task VentasTotalOtroIsZero()
        {
            // No documents are seeded, yet the total answers 200 with zeros; unlike the list
            // routes it does not answer 404, and the zero total is written as 0.0.
            var (status, body) = await Get($"api/ionicreports/ventastotal/Otro/{Dates}/Centralizado/1");
            Assert.Equal(200, status);
            Assert.Equal("{\"Registros\":0,\"Total\":0.0,\"Transacciones\":0}", body);
        }

        [Fact]
        public async Task ResumenSumsEachDay()
        {
            await Documents();
            var (status, body) = await Get($"api/ionicreports/resumen/Distribucion/{Dates}/Local");
            Assert.Equal(200, status);
            // The body is a JSON string that itself holds JSON, so it is deserialized to string
            // before comparing; its property names are lower case.
            Assert.Equal("[{\"fecha\":\"2026-03-08\",\"registros\":2,\"total\":100.00}]", JsonSerializer.Deserialize<string>(body));
        }

        [Fact]
        public async Task FacturasLocalesCarryTheirAuthorisation()
        {
            await Documents();
            var body = (await Get($"api/ionicreports/facturas/Local/{Dates}/Local/0")).Body;
            Assert.Equal("[{\"Autorizacion\":\"2904001\",\"NroFactura\":1,\"Fecha\":\"2026-03-09T00:00:00\",\"Nit\":\"333\",\"RazonSocial\":\"SOL\",\"Total\":12.00,\"IdSucursal\":1}]", body);
        }

        [Fact]
        public async Task InventarioCentralizadoHoldsTheBranchWarehouses()
        {
            await Documents();
            // Warehouse 1 is in branch 1 and warehouse 2 in branch 2, so Centralizado/2 must
            // return only the 9 units held in warehouse 2.
            Sql("insert into almacen (idalmacen, descripcion, idsucursal) values (1, @p0, 1), (2, @p1, 2)", "CENTRAL", "NORTE");
            Sql("insert into producto (idproducto, descripcion, precio) values ('A1', @p0, 1)", "ARROZ");
            Sql("insert into stock (idalmacen, idproducto, cantidad) values (1, 'A1', 5), (2, 'A1', 9)");
            Assert.Equal("[{\"IdAlmacen\":2,\"IdProducto\":\"A1\",\"Descripcion\":\"ARROZ\",\"Cantidad\":9.00}]", (await Get("api/ionicreports/inventario/Centralizado/2")).Body);
        }
    }
}
