/*
 * Runs the business layer's SQL against PostgreSQL through Npgsql. Each call opens a new
 * connection from the BridaRia connection string, binds values by position and disposes the
 * connection, so calls share no state or transaction. Query maps columns onto properties of T,
 * First takes the first row, Execute returns the affected count and Scalar the first column of the
 * first row.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using Npgsql;

namespace Negocio
{
    // Acceso a datos: la conexion del Web.config y consultas con los parametros @p0, @p1 ...
    public static class Conexion
    {
        internal static NpgsqlConnection Open()
        {
            var cn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["BridaRia"].ConnectionString);
            cn.Open();
            return cn;
        }

        internal static NpgsqlCommand Command(NpgsqlConnection cn, string sql, object[] values)
        {
            var cmd = new NpgsqlCommand(sql, cn);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        // Cada columna se copia en la propiedad del mismo nombre; sin filas devuelve null.
        public static List<T> Query<T>(string sql, params object[] values) where T : new()
        {
            var list = new List<T>();
            using (var cn = Open())
            using (var rd = Command(cn, sql, values).ExecuteReader())
                while (rd.Read())
                {
                    var item = new T();
                    for (int i = 0; i < rd.FieldCount; i++)
                    {
                        // Matching ignores case, so column idpedido fills IdPedido; columns
                        // without a public property are skipped.
                        var prop = typeof(T).GetProperty(rd.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        // Database nulls leave the property at its default. Nullable properties
                        // convert to their underlying type, so an int column fills an int?
                        // property.
                        if (prop != null && !rd.IsDBNull(i))
                            prop.SetValue(item, Convert.ChangeType(rd.GetValue(i), Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType));
                    }
                    list.Add(item);
                }
            // No rows gives null, not an empty list, so callers must test for null before
            // indexing.
            return list.Count > 0 ? list : null;
        }

        public static T First<T>(string sql, params object[] values) where T : class, new()
        {
            var list = Query<T>(sql, values);
            return list == null ? null : list[0];
        }

        public static int Execute(string sql, params object[] values)
        {
            using (var cn = Open())
                return Command(cn, sql, values).ExecuteNonQuery();
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (var cn = Open())
                return Command(cn, sql, values).ExecuteScalar();
        }
    }
}
