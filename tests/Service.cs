using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Text.Json;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BridaRia.Tests
{
    // The running service (BRIDARIA_URL) and its database (BRIDARIA_DB), as the clients see them.
    public static class Service
    {
        public static readonly HttpClient Http = new HttpClient
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("BRIDARIA_URL") ?? "http://127.0.0.1:8080/")
        };

        static readonly string Db = Environment.GetEnvironmentVariable("BRIDARIA_DB")
            ?? "Host=localhost;Database=bridaria;Username=bridaria;Password=bridaria";

        // Runs one statement with the values as @p0, @p1 ... and answers its first value.
        public static object Sql(string sql, params object[] values)
        {
            using var cn = new NpgsqlConnection(Db);
            cn.Open();
            using var cmd = new NpgsqlCommand(sql, cn);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return cmd.ExecuteScalar();
        }

        // The one device the tests use: its IMEI, its user (a seller), its warehouses, its dosage and state.
        public static void Device(string imei = "IMEI-1", int usuario = 10, int almacenP = 1, int almacenV = 2, long dosificacion = 500, int estado = 1)
        {
            Sql("delete from parametromobil");
            Sql("insert into parametromobil (idcodigo, idusuario, idalmacenp, idalmacenv, iddosificacion, estado) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                imei, usuario, almacenP, almacenV, dosificacion, estado);
        }

        // The one company row (empresa) that the install fills in.
        public static void Company(int id = 1, string razonSocial = "EMPRESA", string nit = "1")
        {
            Sql("delete from empresa");
            Sql("insert into empresa (idempresa, razonsocial, nit) values (@p0, @p1, @p2)", id, razonSocial, nit);
        }

        // Runs the call while the table refuses every new row, as a failing database does.
        public static async Task<(int Status, string Body)> Refused(string table, Func<Task<(int Status, string Body)>> call)
        {
            Sql($"alter table {table} add constraint refused check (false) not valid");
            try { return await call(); }
            finally { Sql($"alter table {table} drop constraint refused"); }
        }

        public static async Task<(int Status, string Body)> Get(string url)
        {
            var rsp = await Http.GetAsync(url);
            return ((int)rsp.StatusCode, await rsp.Content.ReadAsStringAsync());
        }

        public static async Task<(int Status, string Body)> Send(HttpMethod method, string url, object body)
        {
            var req = new HttpRequestMessage(method, url)
            {
                Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json")
            };
            var rsp = await Http.SendAsync(req);
            return ((int)rsp.StatusCode, await rsp.Content.ReadAsStringAsync());
        }
    }
}
