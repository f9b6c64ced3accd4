/*
 * These tests check the client and provider routes and the notification routes over HTTP.
 * Clients() rebuilds the cliente table with three clients and one provider, which differ only in
 * the fields the filters look at. Device() is expected to tie the device IMEI-1 to user and seller
 * 10, and the branch filter and notification tests rely on that link. Inserts and updates go
 * through Send and are then read back through the list routes.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using static BridaRia.Tests.Service;

namespace BridaRia.Tests
{
    // Clients, providers and the notifications of a device's user.
    public class ClientTests
    {
        static void Clients()
        {
            Sql("delete from cliente");
            const string insert = "insert into cliente (idcliente, nombre, nit, idtipocliente, idtiponegocio, idgrupo, idzona, localidad, idruta, idsucursal, fecharegistro) " +
                "values (@p0, @p1, @p2, @p3, 1, 2, 3, @p4, 5, @p5, @p6)";
            Sql(insert, "C1", "TIENDA ROSA", "111", "CLIENTE", "CENTRO", 1, new DateTime(2026, 3, 10));
            Sql(insert, "C2", "KIOSKO LUZ", "222", "CLIENTE", "NORTE", 2, new DateTime(2026, 3, 12));
            Sql(insert, "C3", "MERCADO SOL", "333", "CLIENTE", "CENTRO", 1, new DateTime(2025, 1, 1));
            Sql(insert, "P1", "MOLINO SRL", "444", "PROVEEDOR", "CENTRO", 1, new DateTime(2026, 3, 10));
        }

        [Fact]
        public async Task ClienteIsFoundById()
        {
            Clients();
            var (status, body) = await Get("api/clientes/C1");
            Assert.Equal(200, status);
            Assert.Contains("\"IdCliente\":\"C1\",\"Nombre\":\"TIENDA ROSA\",\"Nit\":\"111\"", body);
            // An unknown id answers 404, not an empty 200.
            Assert.Equal(404, (await Get("api/clientes/XX")).Status);
        }

        [Fact]
        public async Task ClientsAndProvidersAreListedApart()
        {
            Clients();
            var clientes = (await Get("api/clientes/distribucion/list/")).Body;
            Assert.Contains("KIOSKO LUZ", clientes);
            Assert.DoesNotContain("MOLINO", clientes);
            var proveedores = (await Get("api/clientes/proveedores/list/")).Body;
            Assert.Contains("MOLINO SRL", proveedores);
            Assert.DoesNotContain("KIOSKO", proveedores);
        }

        [Fact]
        public async Task MegaTrackingFiltersByEveryField()
        {
            Clients();
            // The path values 1/2/3/CENTRO/5 line up with the shared columns plus localidad,
            // followed by a date range for March 2026. C2 fails on NORTE, C3 on its 2025 date, and
            // P1 matches every field but is a PROVEEDOR, so only C1 is left.
            var (status, body) = await Get("api/clientes/distribucion/list/1/2/3/CENTRO/5/2026-03-01/2026-03-31");
            Assert.Equal(200, status);
            Assert.Contains("\"IdCliente\":\"C1\"", body);
            Assert.DoesNotContain("C2", body);
            Assert.DoesNotContain("C3", body);
            Assert.DoesNotContain("P1", body);
        }

        [Fact]
        public async Task ClientesListIsTheShortForm()
        {
            Clients();
            var (status, body) = await Get("api/clientes/list/");
            Assert.Equal(200, status);
            // The short form holds only these six fields. A row inserted directly by SQL still
            // shows estado 0 and statusType 0.
            Assert.Contains("{\"IdCliente\":\"C2\",\"Nombre\":\"KIOSKO LUZ\",\"Nit\":\"222\",\"IdTipoCliente\":\"CLIENTE\",\"estado\":0,\"statusType\":0}", body);
        }

        [Fact]
        public async Task ListFilterHoldsTheClientsOfTheSellersBranch()
        {
            Clients();
            Device();
            Sql("delete from vendedor");
            // Seller 10 is placed in branch 2. Of the clients, only C2 is in branch 2, so the list
            // for IMEI-1 must hold C2 and not C1.
            Sql("insert into vendedor (idvendedor, nombre, idsucursal) values (10, @p0, 2)", "ANA");
            var (status, body) = await Get("api/clientes/distribucion/listfilter/IMEI-1");
            Assert.Equal(200, status);
            Assert.Contains("\"IdCliente\":\"C2\"", body);
            Assert.DoesNotContain("C1", body);
        }

        [Fact]
        public async Task InsertAnswersOneForANewClientAndTwoForAKnownOne()
        {
            Sql("delete from cliente");
            var client = new { IdCliente = "N1", Nombre = "NUEVO", Nit = "555" };
            // Posting the same client twice gives 201 both times, with body "1" for the new row
            // and "2" once the id exists.
            Assert.Equal((201, "\"1\""), await Send(HttpMethod.Post, "api/clientes/insert/", client));
            Assert.Equal((201, "\"2\""), await Send(HttpMethod.Post, "api/clientes/insert/", client));
            // A non-numeric estado must be rejected with 400 before any row is written.
            Assert.Equal(400, (await Send(HttpMethod.Post, "api/clientes/insert/", new { IdCliente = "N2", estado = "x" })).Status);
            // The request sent no type and no estado, so the listed row shows the values the
            // insert fills in: CLIENTE and estado 1.
            Assert.Contains("\"IdTipoCliente\":\"CLIENTE\",\"estado\":1", (await Get("api/clientes/list/")).Body);
        }

        [Fact]
        public async Task AppInsertsAndUpdatesAClient()
        {
            Sql("delete from cliente");
            Assert.Equal((201, "\"1\""), await Send(HttpMethod.Post, "api/clientes/insert/app/", new { IdCliente = "A1", Nombre = "DESDE APP", Nit = "1" }));
            Assert.Equal(201, (await Send(HttpMethod.Put, "api/clientes/update/app/A1", new { IdCliente = "A1", Nombre = "CAMBIADO", Nit = "2", estado = 0 })).Status);
            // The exact body shows one row only, which proves the update changed the row in place
            // with the new name, Nit and estado rather than adding a second row.
            Assert.Equal("[{\"IdCliente\":\"A1\",\"Nombre\":\"CAMBIADO\",\"Nit\":\"2\",\"IdTipoCliente\":\"CLIENTE\",\"estado\":0,\"statusType\":0}]", (await Get("api/clientes/list/")).Body);
        }

        [Fact]
        public async Task NotificacionesAreTheActiveOnesOfTheDevicesUserAndCanBeUpdated()
        {
            Device();
            Sql("delete from notificacionlocal");
            // The rows are built so each one fails a different filter: 901 is an active ERROR, 902
            // an active AVISO, 903 an inactive AVISO, and 904 belongs to user 11.
            Sql("insert into notificacionlocal (idnotificacionlocal, idusuario, tipo, descripcion, estado) values (901, 10, 'ERROR', @p0, 1), (902, 10, 'AVISO', @p1, 1), (903, 10, 'AVISO', @p2, 0), (904, 11, 'AVISO', @p3, 1)",
                "SIN PAPEL", "PEDIDO LISTO", "LEIDA", "OTRO USUARIO");
            // Filtering by AVISO leaves only 902: 901 has another type, 903 has estado 0, and 904
            // belongs to someone else.
            var avisos = (await Get("api/notificacionlocal/getbyUsuario/IMEI-1/AVISO")).Body;
            Assert.Equal("[{\"IdNotificacionLocal\":902,\"IdUsuario\":10,\"Tipo\":\"AVISO\",\"Descripcion\":\"PEDIDO LISTO\",\"Estado\":1,\"statusType\":0}]", avisos);
            var todas = (await Get("api/notificacionlocal/getbyUsuario/IMEI-1")).Body;
            Assert.Contains("SIN PAPEL", todas);
            Assert.Contains("PEDIDO LISTO", todas);
            Assert.DoesNotContain("LEIDA", todas);

            var (status, body) = await Send(HttpMethod.Put, "api/notificacionlocal/902", new { IdNotificacionLocal = 902, IdUsuario = 10, Tipo = "AVISO", Descripcion = "PEDIDO LISTO", Estado = 0 });
            // A successful update answers 202 and echoes the id as a JSON string.
            Assert.Equal((202, "\"902\""), (status, body));
            Assert.Equal(400, (await Send(HttpMethod.Put, "api/notificacionlocal/902", new { IdNotificacionLocal = 902, Estado = "x" })).Status);
            // Now that 902 has estado 0, no active AVISO is left for user 10, so the same query
            // answers 404 instead of an empty list.
            Assert.Equal(404, (await Get("api/notificacionlocal/getbyUsuario/IMEI-1/AVISO")).Status);
        }
    }
}
