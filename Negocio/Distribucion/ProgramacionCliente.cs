/*
 * Lists each client's scheduled day and month, ordered by client, month and day, or null when
 * there are no rows.
 */
using System.Collections.Generic;

namespace Negocio.Distribucion
{
    public class ProgramacionCliente
    {
        public List<Entidades.Distribucion.ProgramacionCliente> GetDiaMesClientes()
        {
            return Conexion.Query<Entidades.Distribucion.ProgramacionCliente>("select idcliente, dia, mes from programacioncliente order by idcliente, mes, dia");
        }
    }
}
