/*
 * Covers the routes a mobile device calls. Device replaces the single device row with IMEI-1, user
 * 10, products warehouse 1, sales warehouse 2, dosage 500 and state 1, and many expected answers
 * follow from those defaults. Products seeds three products and gives stock only to A1 (40 in
 * warehouse 1) and B2 (12 in warehouse 2), leaving C3 with none. Bodies whose fields cannot bind
 * are expected to answer 400. Refused makes the target table reject inserts, so the service's
 * database failure path must answer 500 with the constraint name in the body.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using static BridaRia.Tests.Service;

namespace BridaRia.Tests
{
    // Device parameters, products, prices, stock, dosage, sellers, users and purchases.
    public class MobileTests
    {
        /// <summary>
        /// Resets products and stock to a known set in which SAL has no stock row, which the
        /// warehouse-based product lists rely on.
        /// </summary>
        static void Products()
        {
            Sql("delete from stock");
            Sql("delete from producto");
            Sql("insert into producto (idproducto, descripcion, precio) values ('A1', @p0, 5.5), ('B2', @p1, 7), ('C3', @p2, 1)", "ARROZ", "AZUCAR", "SAL");
            // The quantities are passed as decimals and come back with two decimals, for example
            // 40 as 40.00.
            Sql("insert into stock (idalmacen, idproducto, cantidad) values (1, 'A1', @p0), (2, 'B2', @p1)", 40m, 12m);
        }

        [Fact]
        public async Task ParametrosMobilAnswerTheDevice()
        {
            Device();
            var (status, body) = await Get("api/parametrosmobil/IMEI-1");
            Assert.Equal(200, status);
            // The device row is answered with every column as stored by Device.
            Assert.Contains("\"IdCodigo\":\"IMEI-1\",\"IdUsuario\":10,\"IdAlmacenP\":1,\"IdAlmacenV\":2,\"IdDosificacion\":500,\"Estado\":1", body);
            Assert.Equal(404, (await Get("api/parametrosmobil/IMEI-9")).Status);
        }

        [Fact]
        public async Task ParametrosMobilPostUpdatesTheDevice()
        {
            Device();
            // Posting an existing IMEI updates its row rather than adding one; the answer is 201
            // with the IMEI as a JSON string.
            var (status, body) = await Send(HttpMethod.Post, "api/parametrosmobil",
                new { IdCodigo = "IMEI-1", IdUsuario = 11, IdAlmacenP = 3, IdAlmacenV = 4, IdDosificacion = 600, Estado = 0 });
            Assert.Equal(201, status);
            Assert.Equal("\"IMEI-1\"", body);
            Assert.Contains("\"IdUsuario\":11,\"IdAlmacenP\":3,\"IdAlmacenV\":4,\"IdDosificacion\":600,\"Estado\":0", (await Get("api/parametrosmobil/IMEI-1")).Body);
            // A non-numeric Estado cannot bind, so the request is refused with 400.
            Assert.Equal(400, (await Send(HttpMethod.Post, "api/parametrosmobil", new { IdCodigo = "IMEI-1", Estado = "x" })).Status);
        }

        [Fact]
        public async Task ProductListHoldsEveryProduct()
        {
            Products();
            var (status, body) = await Get("api/product/list");
            Assert.Equal(200, status);
            // The exact body fixes the order by product id and two-decimal prices, 5.5 becoming
            // 5.50 and 7 becoming 7.00.
            Assert.Equal("[{\"IdProducto\":\"A1\",\"Descripcion\":\"ARROZ\",\"Precio\":5.50},{\"IdProducto\":\"B2\",\"Descripcion\":\"AZUCAR\",\"Precio\":7.00},{\"IdProducto\":\"C3\",\"Descripcion\":\"SAL\",\"Precio\":1.00}]", body);
        }

        [Fact]
        public async Task ProductsOfTheSellerComeFromBothWarehouses()
        {
            Device();
            Products();
            // Seller 10 is the device's user, so the list draws on warehouses 1 and 2: A1 and B2
            // appear and SAL, which has no stock, does not.
            var (status, body) = await Get("api/product/list/10");
            Assert.Equal(200, status);
            Assert.Contains("ARROZ", body);
            Assert.Contains("AZUCAR", body);
            Assert.DoesNotContain("SAL", body);

            // With warehouse 2 emptied, A1 still appears, so stock in one of the two warehouses is
            // enough.
            Sql("delete from stock where idalmacen = 2");
            Assert.Contains("ARROZ", (await Get("api/product/list/10")).Body);
        }

        [Fact]
        public async Task ProductsOfTheDeviceComeFromItsProductsWarehouse()
        {
            Device();
            Products();
            // Only the products warehouse (1) counts here, so B2, stocked in the sales warehouse,
            // is left out.
            var (status, body) = await Get("api/product/list/almacen/IMEI-1");
            Assert.Equal(200, status);
            Assert.Contains("ARROZ", body);
            Assert.DoesNotContain("AZUCAR", body);
        }

        [Fact]
        public async Task ProductIsFoundByIdThroughEachRoute()
        {
            Products();
            // The three routes must give the same single product, and an unknown id answers 404 on
            // each.
            foreach (var route in new[] { "api/product/byId/B2", "api/product/code/B2", "api/productByIdproducto/B2" })
            {
                var (status, body) = await Get(route);
                Assert.Equal(200, status);
                Assert.Equal("{\"IdProducto\":\"B2\",\"Descripcion\":\"AZUCAR\",\"Precio\":7.00}", body);
                Assert.Equal(404, (await Get(route.Replace("B2", "ZZ"))).Status);
            }
        }

        [Fact]
        public async Task ProductLocalListsTheActiveProducts()
        {
            Sql("delete from productolocal");
            // REFRESCO has estado 0, so the list must leave it out.
            Sql("insert into productolocal (idproducto, descripcion, impresora, precio, estado) values ('1', @p0, 'cocina', 30, 1), ('2', @p1, 'bar', 10, 0)", "PIQUE", "REFRESCO");
            var (status, body) = await Get("api/productLocal/");
            Assert.Equal(200, status);
            Assert.Contains("\"IdProducto\":\"1\",\"Descripcion\":\"PIQUE\",\"Impresora\":\"cocina\"", body);
            Assert.DoesNotContain("REFRESCO", body);
        }

        [Fact]
        public async Task ProductLocalSyncInsertsThenUpdates()
        {
            Sql("delete from productolocal");
            Assert.Equal(200, (await Send(HttpMethod.Post, "api/productLocal/sync", new { IdProducto = "7", Descripcion = "SOPA", Impresora = "cocina", Precio = 12, Estado = 1 })).Status);
            // The second sync of id 7 replaces the first row instead of adding one, as the
            // single-element list after it shows.
            Assert.Equal(200, (await Send(HttpMethod.Post, "api/productLocal/sync", new { IdProducto = "7", Descripcion = "SOPA DE MANI", Impresora = "cocina", Precio = 15, Estado = 1 })).Status);
            var body = (await Get("api/productLocal/")).Body;
            Assert.Equal("[{\"IdProducto\":\"7\",\"Descripcion\":\"SOPA DE MANI\",\"Impresora\":\"cocina\",\"Precio\":15.00,\"Estado\":1,\"statusType\":0}]", body);
            // Inserting a new id while the table refuses rows must surface the database error as
            // 500.
            var (status, error) = await Refused("productolocal", () => Send(HttpMethod.Post, "api/productLocal/sync", new { IdProducto = "8", Estado = 1 }));
            Assert.Equal(500, status);
            Assert.Contains("refused", error);
        }

        [Fact]
        public async Task PriceListsAnswerAllAndByTheDevicesWarehouses()
        {
            Device();
            Sql("delete from listaprecioproducto");
            // C3 lies in warehouse 9, which is neither of the device's warehouses, so only the
            // unfiltered list includes it.
            Sql("insert into listaprecioproducto (idlista, idproducto, idalmacen, precio) values (1, 'A1', 1, @p0), (1, 'B2', 2, @p1), (2, 'C3', 9, @p2)", 5m, 7m, 1m);
            var (status, body) = await Get("api/listprecioproducto");
            Assert.Equal(200, status);
            Assert.Contains("\"IdProducto\":\"C3\"", body);

            (status, body) = await Get("api/listaprecioproducto/IMEI-1");
            Assert.Equal(200, status);
            Assert.Contains("\"IdProducto\":\"A1\"", body);
            Assert.Contains("\"IdProducto\":\"B2\"", body);
            Assert.DoesNotContain("C3", body);

            // B2 in warehouse 2 is still answered, so a price in either device warehouse is
            // enough.
            Sql("delete from listaprecioproducto where idalmacen = 1");
            Assert.Contains("\"IdProducto\":\"B2\"", (await Get("api/listaprecioproducto/IMEI-1")).Body);
        }

        [Fact]
        public async Task StockHoldsBothWarehousesOfTheDevice()
        {
            Device();
            Products();
            var (status, body) = await Get("api/stock/list/IMEI-1");
            Assert.Equal(200, status);
            // Warehouses 1 and 2 are both the device's, so the stock of each appears, ordered by
            // warehouse.
            Assert.Equal("[{\"IdAlmacen\":1,\"IdProducto\":\"A1\",\"Cantidad\":40.00},{\"IdAlmacen\":2,\"IdProducto\":\"B2\",\"Cantidad\":12.00}]", body);
        }

        [Fact]
        public async Task DosificacionAnswersAValidDosageAndRefusesOthers()
        {
            Sql("delete from dosificacion");
            // Dosage 500 is valid for 30 more days while 501 expired yesterday, so the answers
            // depend only on which one the device points to.
            Sql("insert into dosificacion (iddosificacion, autorizacion, nrofactura, fechalimite) values (500, @p0, 10, @p1), (501, @p2, 3, @p3)",
                "29040011007", DateTime.Today.AddDays(30), "29040011008", DateTime.Today.AddDays(-1));
            Device(dosificacion: 500);
            var (status, body) = await Get("api/dosificacion/IMEI-1");
            Assert.Equal(200, status);
            Assert.Contains("\"Autorizacion\":\"29040011007\"", body);

            Device(dosificacion: 501);
            (status, body) = await Get("api/dosificacion/IMEI-1");
            Assert.Equal(404, status);
            Assert.Equal("\"DOSIFICACION vencida.!\"", body);

            // State 0 is refused with its own message even though dosage 500 is still valid.
            Device(dosificacion: 500, estado: 0);
            (status, body) = await Get("api/dosificacion/IMEI-1");
            Assert.Equal(404, status);
            Assert.Equal("\"Parametros de DOSIFICACION INCORRECTOS.!\"", body);
        }

        [Fact]
        public async Task DosificacionUpdateKeepsTheLastInvoiceNumber()
        {
            Sql("delete from dosificacion");
            Sql("insert into dosificacion (iddosificacion, autorizacion, nrofactura, fechalimite) values (500, @p0, 10, @p1)", "29040011007", DateTime.Today.AddDays(30));
            Device(dosificacion: 500);
            // The PUT stores NroFactura 11 and answers 202 with the dosage id as a quoted string;
            // the next GET then shows 11.
            var (status, body) = await Send(HttpMethod.Put, "api/dosificacion/actualizar/500", new { IdDosificacion = 500, NroFactura = 11 });
            Assert.Equal(202, status);
            Assert.Equal("\"500\"", body);
            Assert.Contains("\"NroFactura\":11", (await Get("api/dosificacion/IMEI-1")).Body);
            Assert.Equal(400, (await Send(HttpMethod.Put, "api/dosificacion/actualizar/500", new { IdDosificacion = 500, NroFactura = "x" })).Status);
        }

        [Fact]
        public async Task VendedorIsFoundByIdImeiBranchAndListed()
        {
            Device();
            Sql("delete from vendedor");
            Sql("insert into vendedor (idvendedor, nombre, idsucursal) values (10, @p0, 1), (12, @p1, 2)", "ANA", "LUIS");
            // The branch property is spelled idSucursal, with a lower-case i, in the service's
            // answer.
            var ana = "{\"IdVendedor\":10,\"Nombre\":\"ANA\",\"idSucursal\":1}";
            Assert.Equal(ana, (await Get("api/vendedor/10")).Body);
            // IMEI-1 leads to user 10, which the distribution route resolves to seller 10, ANA.
            Assert.Equal(ana, (await Get("api/vendedor/distribucion/IMEI-1")).Body);
            Assert.Equal("[" + ana + "]", (await Get("api/vendedor/sucursal/1")).Body);
            Assert.Contains("LUIS", (await Get("api/vendedor/")).Body);
            Assert.Equal(404, (await Get("api/vendedor/99")).Status);
            Assert.Equal(404, (await Get("api/vendedor/distribucion/IMEI-9")).Status);
        }

        /// <summary>
        /// Leaves exactly one user, ana with password clave, for the login tests.
        /// </summary>
        static void Ana()
        {
            Sql("delete from usuario");
            Sql("insert into usuario (idusuario, usuario, password, nombre) values (3, @p0, @p1, @p2)", "ana", "clave", "ANA ROJAS");
        }

        [Fact]
        public async Task UsuarioLoginNeedsTheRightPassword()
        {
            Ana();
            // Send serializes the password as a bare JSON string body, and the user name travels
            // in the path.
            var (status, body) = await Send(HttpMethod.Post, "api/usuario/login/ana", "clave");
            Assert.Equal(200, status);
            Assert.Equal("{\"IdUsuario\":3,\"Usuario\":\"ana\",\"Nombre\":\"ANA ROJAS\"}", body);
            Assert.Equal(404, (await Send(HttpMethod.Post, "api/usuario/login/ana", "otra")).Status);
        }

        [Fact]
        public async Task LoginAnswersATokenForTheRightPasswordOnly()
        {
            Ana();
            Assert.Equal(404, (await Send(HttpMethod.Post, "api/login", new { idUsuario = "ana", password = "otra" })).Status);
            // The request is built by hand because Send returns only status and body and this test
            // needs the response headers.
            var rsp = await Http.PostAsync("api/login", new StringContent("{\"idUsuario\":\"ana\",\"password\":\"clave\"}", System.Text.Encoding.UTF8, "application/json"));
            Assert.Equal(201, (int)rsp.StatusCode);
            // The X-Token values are joined, Base64-decoded and read as UTF-8; the text must start
            // with the fixed prefix asserted below, which ends with the login name and a dash.
            var token = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(string.Join("", rsp.Headers.GetValues("X-Token"))));
            Assert.StartsWith("SYTATRA-1-ana-", token);
        }

        [Fact]
        public async Task CompraIsSavedWithItsLinesThroughBothRoutes()
        {
            Sql("delete from detcompra");
            Sql("delete from compra");
            // Posting a purchase to api/usuario must behave like api/compra, so both routes go
            // through the same checks.
            foreach (var route in new[] { "api/compra", "api/usuario" })
            {
                var (status, body) = await Send(HttpMethod.Post, route, new
                {
                    IdSucursal = 1, IdProveedor = "P9", Fecha = DateTime.Today, Total = 55,
                    Detalle = new[] { new { IdProducto = "A1", Cantidad = 10, Precio = 5.5 } }
                });
                Assert.Equal(201, status);
                // The answer is the new purchase id as a quoted string of digits.
                Assert.Matches("^\"[0-9]+\"$", body);
                Assert.Equal(400, (await Send(HttpMethod.Post, route, new { IdSucursal = 1, Total = "x" })).Status);
                (status, body) = await Refused("compra", () => Send(HttpMethod.Post, route, new { IdSucursal = 1, Total = 5, Detalle = new object[0] }));
                Assert.Equal(500, status);
                Assert.Contains("refused", body);
            }
            // Each route saved one purchase with one line, so two lines exist for supplier P9; the
            // failed posts added none, and count(*) comes back as a long.
            Assert.Equal(2L, Sql("select count(*) from detcompra d join compra c using (idcompra) where c.idproveedor = @p0", "P9"));
        }
    }
}
