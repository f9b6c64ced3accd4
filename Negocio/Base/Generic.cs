/*
 * Runs a stored SQL text picked by number and returns its rows as dictionaries keyed by column
 * name.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class Generic
    {
        // Corre la consulta guardada numero tipo con los parametros separados por comas (@p0, @p1 ...).
        public object GetQuery(int tipo, string parametros)
        {
            // An idconsulta with no row, or a stored value that is not a string, gives null here,
            // and the method then returns null.
            var sql = Conexion.Scalar("select consulta from consultas where idconsulta = @p0", tipo) as string;
            if (sql == null)
                return null;
            var rows = new List<Dictionary<string, object>>();
            // Every parameter is a string piece of parametros, split on commas with no trimming:
            // "a, b" gives "a" and " b".
            using (var cn = Conexion.Open())
            using (var rd = Conexion.Command(cn, sql, parametros.Split(',')).ExecuteReader())
                while (rd.Read())
                {
                    var row = new Dictionary<string, object>();
                    for (int i = 0; i < rd.FieldCount; i++)
                        row[rd.GetName(i)] = rd.IsDBNull(i) ? null : rd.GetValue(i);
                    rows.Add(row);
                }
            return rows;
        }
    }
}
