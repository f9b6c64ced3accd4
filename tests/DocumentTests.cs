/*
 * These tests check the write routes for inventory counts, proformas, transfers and mobile orders,
 * and the routes that render orders as PDF. OrderData resets the clients, sellers, carrier,
 * products and lot that an order refers to, and PostOrder posts one order built by Order and
 * returns its new id. Read-back checks either query the database through Sql or match fragments of
 * the JSON or PDF body. Pdf checks that a response is a PDF attachment and returns its bytes as
 * text, so the tests can look for the drawn lines.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;
using static BridaRia.Tests.Service;

namespace BridaRia.Tests
{
    // Inventory counts, proformas, transfers, mobile orders and their PDF documents.
    public class DocumentTests
    {
        /// <summary>
        /// The lines are 2 × 5.5 = 11 and 2 × 8.25 = 16.5, which makes up the Total of 27.5. The
        /// second line has no lot, so only the first can be given a Lote.
        /// </summary>
        static object Order(string estado = "PENDIENTE") => new
        {
            IdVendedor = 10, IdCliente = "C1", IdTransportista = 20, Fecha = new DateTime(2026, 3, 10, 9, 0, 0), Estado = estado, Total = 27.5,
            Detalle = new[] { new { IdProducto = "A1", IdLote = "L1", Cantidad = 2, Precio = 5.5 }, new { IdProducto = "B2", IdLote = (string)null, Cantidad = 2, Precio = 8.25 } }
        };

        /// <summary>
        /// The created id arrives as a JSON string, such as "15", so it is deserialized as a string
        /// first and then parsed.
        /// </summary>
        static async Task<long> PostOrder(string route = "api/pedidomovil/", string estado = "PENDIENTE")
        {
            var (status, body) = await Send(HttpMethod.Post, route, Order(estado));
            Assert.Equal(201, status);
            return long.Parse(JsonSerializer.Deserialize<string>(body));
        }

        /// <summary>
        /// Seller 20 and carrier 20 share an id, so one order with IdTransportista 20 can be given
        /// both a Transporte and an AsignadoTransporte. The device IMEI-T is registered for 20.
        /// </summary>
        static void OrderData()
        {
            Sql("delete from detpedidomovil");
            Sql("delete from pedidomovil");
            Sql("delete from cliente");
            Sql("insert into cliente (idcliente, nombre, idtipocliente) values ('C1', @p0, 'CLIENTE')", "TIENDA ROSA");
            Sql("delete from vendedor");
            Sql("insert into vendedor (idvendedor, nombre, idsucursal) values (10, @p0, 1), (20, @p1, 1)", "ANA", "CHOFER JOSE");
            Sql("delete from transportista");
            Sql("insert into transportista (idtransportista, nombre) values (20, @p0)", "CAMION 1");
            Sql("delete from producto");
            Sql("insert into producto (idproducto, descripcion, precio) values ('A1', @p0, 5.5), ('B2', @p1, 8.25)", "ARROZ", "AZUCAR");
            Sql("delete from lote");
            Sql("insert into lote (idlote, idproducto, fechavencimiento) values ('L1', 'A1', @p0)", new DateTime(2027, 1, 31));
            Device("IMEI-T", 20);
        }

        [Fact]
        public async Task InventarioMovilIsSavedWithANewId()
        {
            var (status, body) = await Send(HttpMethod.Post, "api/inventariomovil", new { IdAlmacen = 1, IdProducto = "A1", Cantidad = 33, Fecha = DateTime.Today, IdUsuario = 10 });
            Assert.Equal(201, status);
            // Sql returns the stored quantity as a decimal, which is why the expected value is 33m
            // and not 33.
            Assert.Equal(33m, Sql("select cantidad from inventariomovil where idregistro = @p0", long.Parse(JsonSerializer.Deserialize<string>(body))));
            Assert.Equal(400, (await Send(HttpMethod.Post, "api/inventariomovil", new { IdAlmacen = 1, Cantidad = "x" })).Status);
        }

        [Fact]
        public async Task ProformaIsSavedWithItsLines()
        {
            var (status, body) = await Send(HttpMethod.Post, "api/proformas", new { IdCliente = "C1", IdVendedor = 10, Fecha = DateTime.Today, Total = 11,
                Detalle = new[] { new { IdProducto = "A1", Cantidad = 2, Precio = 5.5 } } });
            Assert.Equal(201, status);
            // The saved lines must add up to 2 × 5.5 = 11, the same as the posted Total.
            Assert.Equal(11m, Sql("select sum(cantidad * precio) from detproforma where idproforma = @p0", long.Parse(JsonSerializer.Deserialize<string>(body))));
            Assert.Equal(400, (await Send(HttpMethod.Post, "api/proformas", new { IdCliente = "C1", Total = "x" })).Status);
            (status, body) = await Refused("proforma", () => Send(HttpMethod.Post, "api/proformas", new { IdCliente = "C1", Total = 5, Detalle = new object[0] }));
            Assert.Equal(500, status);
            Assert.Contains("refused", body);
        }

        [Fact]
        public async Task TraspasoIsPostedListedWithItsLinesAndConsolidated()
        {
            Sql("delete from dettraspaso");
            Sql("delete from traspaso");
            Device();
            Company();
            var (status, body) = await Send(HttpMethod.Post, "api/traspaso", new { IdAlmacenOrigen = 1, IdAlmacenDestino = 2, Fecha = DateTime.Today,
                Detalle = new[] { new { IdProducto = "A1", Cantidad = 6 } } });
            Assert.Equal(201, status);
            var id = JsonSerializer.Deserialize<string>(body);
            Assert.Equal(400, (await Send(HttpMethod.Post, "api/traspaso", new { IdAlmacenOrigen = "x" })).Status);
            Assert.Equal(400, (await Send(HttpMethod.Put, "api/traspaso/" + id, new { IdTraspaso = "x" })).Status);

            (status, body) = await Get("api/traspaso/list/10");
            Assert.Equal(200, status);
            // The description was never sent, so the saved transfer must get "TRASPASO DESDE
            // MOVIL" on the server. Quantity 6 is listed with two decimals, as 6.00.
            Assert.Contains("\"Descripcion\":\"TRASPASO DESDE MOVIL\"", body);
            Assert.Contains("\"Detalle\":[{\"IdTraspaso\":" + id + ",\"IdProducto\":\"A1\",\"Cantidad\":6.00}]", body);

            Assert.Equal(202, (await Send(HttpMethod.Put, "api/traspaso/" + id, new { IdTraspaso = long.Parse(id) })).Status);
            // Once the transfer is put with its id and accepted with 202, it no longer appears in
            // the list, which then answers 404 with this message.
            Assert.Equal((404, "\"Traspasos No Encontrados.!\""), await Get("api/traspaso/list/10"));
        }

        [Fact]
        public async Task PedidoIsReadBackWithItsRelatedObjects()
        {
            OrderData();
            var id = await PostOrder();
            var (status, body) = await Get("api/pedidomovil/getpedido/" + id);
            Assert.Equal(200, status);
            Assert.Contains("\"Distribuidor\":{\"IdVendedor\":10,\"Nombre\":\"ANA\"", body);
            Assert.Contains("\"Lote\":{\"IdLote\":\"L1\",\"IdProducto\":\"A1\",\"FechaVencimiento\":\"2027-01-31T00:00:00\"}", body);
            Assert.Contains("\"Producto\":{\"IdProducto\":\"B2\",\"Descripcion\":\"AZUCAR\"", body);
            // The single-order read fills the seller, lots and products, but Cliente stays null
            // even though C1 exists.
            Assert.Contains("\"Cliente\":null", body);
        }

        [Fact]
        public async Task PedidoListsFilterAndFillWhatTheyAskFor()
        {
            OrderData();
            await PostOrder();
            await PostOrder("api/pedidomovil/appcliente", "ENTREGADO");
            // Only the first order is PENDIENTE, because the appcliente one was posted as
            // ENTREGADO, so the list holds exactly one element.
            var (status, body) = await Get("api/pedidomovil/list/10/PENDIENTE/2026-03-01/2026-03-31");
            Assert.Equal(200, status);
            Assert.Single(JsonSerializer.Deserialize<JsonElement[]>(body));
            Assert.Contains("\"Cliente\":{\"IdCliente\":\"C1\",\"Nombre\":\"TIENDA ROSA\"", body);
            Assert.Contains("\"Transporte\":{\"IdTransportista\":20,\"Nombre\":\"CAMION 1\"}", body);
            Assert.Contains("\"AsignadoTransporte\":{\"IdVendedor\":20,\"Nombre\":\"CHOFER JOSE\"", body);

            // Both orders are dated 2026-03-10 09:00, so a one-day range on that date returns
            // both.
            Assert.Equal(2, JsonSerializer.Deserialize<JsonElement[]>((await Get("api/pedidomovil/list/analitico/2026-03-10/2026-03-10")).Body).Length);
            // A range with no orders returns the JSON null with 200, not 404 as other lists do.
            Assert.Equal("null", (await Get("api/pedidomovil/list/analitico/2026-04-01/2026-04-30")).Body);

            body = (await Get("api/pedidomovil/listtransportista/20/ENTREGADO/2026-03-01/2026-03-31")).Body;
            Assert.Single(JsonSerializer.Deserialize<JsonElement[]>(body));
            Assert.Contains("\"ClienteOff\":{\"IdCliente\":\"C1\"", body);

            (status, body) = await Get("api/pedidomovil/list/IMEI-T");
            Assert.Equal(200, status);
            // Both posted orders are listed for IMEI-T, the device that OrderData registers for
            // 20.
            Assert.Equal(2, JsonSerializer.Deserialize<JsonElement[]>(body).Length);
        }

        [Fact]
        public async Task PedidoCanBeAnulado()
        {
            OrderData();
            var id = await PostOrder("api/pedidomovil/appcliente");
            Assert.Equal(201, (await Send(HttpMethod.Put, "api/pedidomovil/appcliente/anular/" + id, new { IdPedido = id })).Status);
            // Cancelling changes the stored estado to ANULADO and keeps the row, and the route
            // answers 201.
            Assert.Equal("ANULADO", Sql("select estado from pedidomovil where idpedido = @p0", id));
            Assert.Equal(400, (await Send(HttpMethod.Put, "api/pedidomovil/appcliente/anular/" + id, new { IdPedido = "x" })).Status);
        }

        static async Task<string> Pdf(HttpResponseMessage rsp)
        {
            Assert.Equal(200, (int)rsp.StatusCode);
            Assert.Equal("attachment", rsp.Content.Headers.ContentDisposition.DispositionType);
            // Latin-1 maps each byte to one character. Because the rendered content streams are
            // left uncompressed, each drawn line can then be found as a PDF literal string in
            // parentheses.
            var text = Encoding.Latin1.GetString(await rsp.Content.ReadAsByteArrayAsync());
            Assert.StartsWith("%PDF", text);
            return text;
        }

        [Fact]
        public async Task FacturaPdfHoldsTheOrder()
        {
            // The order is posted in full, with no lookup in the database. Product and client
            // names are taken from the nested objects.
            var order = new { IdPedido = 77, IdCliente = "C1", Total = 11, Cliente = new { Nombre = "TIENDA ROSA" },
                Detalle = new[] { new { IdProducto = "A1", Cantidad = 2, Precio = 5.5, Producto = new { Descripcion = "ARROZ" } } } };
            var text = await Pdf(await Http.PostAsync("api/pedidomovil/factura/pdf", new StringContent(JsonSerializer.Serialize(order), Encoding.UTF8, "application/json")));
            // Quantity 2 prints as "2.00 u." and the line total as 2 × 5.50 = 11.00.
            foreach (var s in new[] { "(FACTURA)", "(Pedido Nro: 77)", "(Cliente: TIENDA ROSA)", "(2.00 u. ARROZ x 5.50 = 11.00)", "(TOTAL: 11.00)" })
                Assert.Contains(s, text);
        }

        [Fact]
        public async Task NotaPdfIsAvicolaWhereTheParametersSaySo()
        {
            Sql("delete from parametrogeneralmovil");
            Sql("insert into parametrogeneralmovil (idparametro, tipo) values (1, @p0)", "GENERAL");
            // No Producto is nested, so the line shows the id A1. The order shows 1.5 × 2 = 3.00.
            var order = new StringContent("{\"IdPedido\":5,\"IdCliente\":\"C1\",\"Total\":3,\"Detalle\":[{\"IdProducto\":\"A1\",\"Cantidad\":1.5,\"Precio\":2}]}", Encoding.UTF8, "application/json");
            var text = await Pdf(await Http.PostAsync("api/pedidomovil/nota/pdf", order));
            Assert.Contains("(NOTA DE VENTA)", text);
            Assert.Contains("(1.50 u. A1 x 2.00 = 3.00)", text);

            // When the parameter type changes to AVICOLA, the title becomes NOTA DE VENTA AVICOLA
            // and the unit changes from "u." to "kg" for the same order.
            Sql("update parametrogeneralmovil set tipo = @p0", "AVICOLA");
            text = await Pdf(await Http.PostAsync("api/pedidomovil/nota/pdf", order));
            Assert.Contains("(NOTA DE VENTA AVICOLA)", text);
            Assert.Contains("(1.50 kg A1 x 2.00 = 3.00)", text);
        }

        [Fact]
        public async Task AppPdfHoldsTheStoredOrder()
        {
            OrderData();
            Sql("delete from parametrogeneralmovil");
            Sql("insert into parametrogeneralmovil (idparametro, tipo) values (1, @p0)", "GENERAL");
            var id = await PostOrder();
            var text = await Pdf(await Http.GetAsync("api/pedidomovil/app/pdf/" + id));
            // The stored order prints the client as its id C1, not its name, while product names
            // come from the producto table. The total is 11.00 + 16.50 = 27.50.
            foreach (var s in new[] { "(Pedido Nro: " + id + ")", "(Cliente: C1)", "(2.00 u. ARROZ x 5.50 = 11.00)", "(2.00 u. AZUCAR x 8.25 = 16.50)", "(TOTAL: 27.50)" })
                Assert.Contains(s, text);
        }
    }
}
