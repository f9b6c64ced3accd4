/*
 * These tests check the web API's catalogue lists, available tables, empty-table answers and
 * stored-query runner over HTTP. Each test first empties and refills the tables it reads with Sql,
 * then calls a route with Get and checks the status and the JSON body. Because each test resets
 * its own rows, it does not depend on data left by other tests.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using static BridaRia.Tests.Service;

namespace BridaRia.Tests
{
    public class CatalogueTests
    {
        [Theory]
        [InlineData("api/grupolocal/", "grupolocal", "insert into grupolocal (idgrupo, descripcion, tipo) values (@p0, @p1, @p2)", "\"IdGrupo\":5,\"Descripcion\":\"BEBIDAS\",\"Tipo\":\"1\"", 5, "BEBIDAS", "1")]
        [InlineData("api/msgrupos", "grupolocal", "insert into grupolocal (idgrupo, descripcion, tipo, ocupado) values (@p0, @p1, @p2, @p3)", "\"Descripcion\":\"MESA 1\",\"Tipo\":\"2\",\"Ocupado\":true", 1, "MESA 1", "2", true)]
        [InlineData("api/grupocliente/list/", "grupocliente", "insert into grupocliente (idgrupo, descripcion) values (@p0, @p1)", "\"IdGrupo\":2,\"Descripcion\":\"MAYORISTA\"", 2, "MAYORISTA")]
        [InlineData("api/cuentas", "cuentas", "insert into cuentas (idcuenta, descripcion) values (@p0, @p1)", "\"IdCuenta\":4,\"Descripcion\":\"CAJA\"", 4, "CAJA")]
        [InlineData("api/estados", "estados", "insert into estados (idestado, descripcion) values (@p0, @p1)", "\"IdEstado\":1,\"Descripcion\":\"ACTIVO\"", 1, "ACTIVO")]
        [InlineData("api/almacen", "almacen", "insert into almacen (idalmacen, descripcion, idsucursal) values (@p0, @p1, @p2)", "\"IdAlmacen\":3,\"Descripcion\":\"CENTRAL\",\"IdSucursal\":1", 3, "CENTRAL", 1)]
        [InlineData("api/sucursal", "sucursal", "insert into sucursal (idsucursal, descripcion) values (@p0, @p1)", "\"IdSucursal\":1,\"Descripcion\":\"CASA MATRIZ\"", 1, "CASA MATRIZ")]
        [InlineData("api/FotoProducto/list/", "fotoproducto", "insert into fotoproducto (idproducto, foto) values (@p0, @p1)", "\"IdProducto\":\"P01\",\"Foto\":\"iVBORw0KGgo=\"", "P01", "iVBORw0KGgo=")]
        [InlineData("api/tiempolocal", "tiempolocal", "insert into tiempolocal (idtiempo, descripcion) values (@p0, @p1)", "\"IdTiempo\":1,\"Descripcion\":\"ENTRADA\"", 1, "ENTRADA")]
        [InlineData("api/comandalocal/list", "comandalocal", "insert into comandalocal (idcomanda, descripcion, impresora) values (@p0, @p1, @p2)", "\"IdComanda\":\"01\",\"Descripcion\":\"COCINA\",\"Impresora\":\"cocina\"", "01", "COCINA", "cocina")]
        [InlineData("api/rutas/list/", "rutas", "insert into rutas (idruta, descripcion) values (@p0, @p1)", "\"IdRuta\":9,\"Descripcion\":\"RUTA 9\"", 9, "RUTA 9")]
        [InlineData("api/origen/list/", "origen", "insert into origen (idorigen, descripcion) values (@p0, @p1)", "\"IdOrigen\":1,\"Descripcion\":\"MOVIL\"", 1, "MOVIL")]
        [InlineData("api/motivos/list/", "motivos", "insert into motivos (idmotivo, descripcion) values (@p0, @p1)", "\"IdMotivo\":2,\"Descripcion\":\"CERRADO\"", 2, "CERRADO")]
        [InlineData("api/tiponegocio/list/", "tiponegocio", "insert into tiponegocio (idtiponegocio, descripcion) values (@p0, @p1)", "\"IdTipoNegocio\":1,\"Descripcion\":\"TIENDA\"", 1, "TIENDA")]
        [InlineData("api/programacioncliente/list/", "programacioncliente", "insert into programacioncliente (idcliente, dia, mes) values (@p0, @p1, @p2)", "\"IdCliente\":\"C1\",\"Dia\":15,\"Mes\":3", "C1", 15, 3)]
        [InlineData("api/transportista/", "transportista", "insert into transportista (idtransportista, nombre) values (@p0, @p1)", "\"IdTransportista\":8,\"Nombre\":\"PEDRO\"", 8, "PEDRO")]
        public async Task ListAnswersTheRowsOfItsTable(string route, string table, string insert, string expected, params object[] values)
        {
            // The table is emptied first, so the body can only reflect the one row inserted here.
            Sql("delete from " + table);
            Sql(insert, values);
            var (status, body) = await Get(route);
            Assert.Equal(200, status);
            Assert.Contains(expected, body);
        }

        [Fact]
        public async Task MesasDisponiblesLeaveOutTheTakenTables()
        {
            Sql("delete from grupolocal");
            // The three rows cover each case: MESA 1 is a tipo '2' table but taken, MESA 2 is tipo
            // '2' and free, and POSTRES is free but tipo '1'. Only MESA 2 should be listed.
            Sql("insert into grupolocal (idgrupo, descripcion, tipo, ocupado) values (1, @p0, '2', true), (2, @p1, '2', false), (3, @p2, '1', false)", "MESA 1", "MESA 2", "POSTRES");
            var (status, body) = await Get("api/msgrupos/filtrado/");
            Assert.Equal(200, status);
            Assert.Contains("MESA 2", body);
            Assert.DoesNotContain("MESA 1", body);
            Assert.DoesNotContain("POSTRES", body);
        }

        [Theory]
        [InlineData("api/cuentas", "cuentas")]
        [InlineData("api/almacen", "almacen")]
        [InlineData("api/zonas/list", "zonas")]
        public async Task AnEmptyTableAnswersNotFound(string route, string table)
        {
            // Each table is left with no rows, and the test expects 404 whose whole body is the
            // JSON string "No existen registros", quotes included.
            Sql("delete from " + table);
            var (status, body) = await Get(route);
            Assert.Equal(404, status);
            Assert.Equal("\"No existen registros\"", body);
        }

        [Fact]
        public async Task GenericRunsTheStoredQueryWithItsParameters()
        {
            Sql("delete from zonas");
            Sql("insert into zonas (idzona, descripcion) values (1, @p0), (2, @p1)", "NORTE", "SUR");
            Sql("delete from consultas");
            // The stored query casts @p0 to int, so the parameters are expected to arrive as text.
            Sql("insert into consultas (idconsulta, consulta) values (@p0, @p1)", 1,
                "select descripcion from zonas where idzona = cast(@p0 as int) or descripcion = @p1");
            // The path tail "2,NADA" is expected to become @p0 = "2" and @p1 = "NADA". Zone 2 is
            // SUR, and no zone is named NADA, so exactly one row is returned, keyed by its column
            // name descripcion.
            var (status, body) = await Get("api/generic/query/1/2,NADA");
            Assert.Equal(200, status);
            Assert.Equal("[{\"descripcion\":\"SUR\"}]", body);

            // A query id with no row in consultas answers 404.
            Assert.Equal(404, (await Get("api/generic/query/77/1")).Status);
        }
    }
}
