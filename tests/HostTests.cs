/*
 * Drives the running service over HTTP through the shared Get helper, first seeding the database
 * with Sql or Company where a route reads table rows. Each seeding test empties its table before
 * inserting, so the route sees only the rows the test wrote. Assertions compare the status and the
 * raw body text, so they depend on the exact property names, order and number formatting the
 * service writes.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;
using static BridaRia.Tests.Service;

namespace BridaRia.Tests
{
    public class HostTests
    {
        [Fact]
        public async Task HomePageShowsItsTitle()
        {
            var (status, body) = await Get("/");
            Assert.Equal(200, status);
            Assert.Contains("<h1>Home Page</h1>", body);
        }

        [Fact]
        public async Task DefaultAnswersOk()
        {
            Assert.Equal(200, (await Get("api/default")).Status);
        }

        [Fact]
        public async Task DefaultDatesAreTodayAndTomorrow()
        {
            // Each route answers a JSON date that is read back as DateTime, and only the calendar
            // parts are compared, so the time of day does not matter.
            var day = JsonSerializer.Deserialize<DateTime>((await Get("api/default/day")).Body);
            var next = JsonSerializer.Deserialize<DateTime>((await Get("api/default/nextday")).Body);
            var server = JsonSerializer.Deserialize<DateTime>((await Get("api/default/serverdate")).Body);
            // nextday must fall one calendar day after day, so 2026-03-31 must be followed by
            // 2026-04-01 across the month boundary.
            Assert.Equal(day.Date.AddDays(1), next.Date);
            Assert.Equal(day.Date, server.Date);
        }

        [Fact]
        public async Task ValuesRefuseAnAnonymousCaller()
        {
            // The shared client sends no credentials, so this route must refuse with 401.
            Assert.Equal(401, (await Get("api/values")).Status);
        }

        [Fact]
        public async Task ZonasListsTheZones()
        {
            Sql("delete from zonas");
            Sql("insert into zonas (idzona, descripcion) values (@p0, @p1)", 7, "ZONA SUR");
            var (status, body) = await Get("api/zonas/list");
            Assert.Equal(200, status);
            // The substring fixes the property order, IdZona before Descripcion, and requires the
            // number to be written without quotes.
            Assert.Contains("\"IdZona\":7,\"Descripcion\":\"ZONA SUR\"", body);
        }

        [Fact]
        public async Task CompanyAnswersTheCompany()
        {
            Company(3, "DISTRIBUIDORA SRL", "1029384");
            var (status, body) = await Get("api/company/3");
            Assert.Equal(200, status);
            Assert.Contains("\"RazonSocial\":\"DISTRIBUIDORA SRL\"", body);
        }

        [Fact]
        public async Task ClienteVentaIsFoundByNit()
        {
            Sql("delete from clienteventa");
            Sql("insert into clienteventa (nit, razonsocial) values (@p0, @p1)", "4455667", "JUAN PEREZ");
            var (status, body) = await Get("api/clienteventa/4455667");
            Assert.Equal(200, status);
            Assert.Contains("JUAN PEREZ", body);

            (status, body) = await Get("api/clienteventa/999");
            Assert.Equal(404, status);
            Assert.Equal("\"No existen registros\"", body);
        }
    }
}
