/*
 * Customer schedule entry by day and month.
 */
namespace Entidades.Distribucion
{
    public class ProgramacionCliente
    {
        public string IdCliente { get; set; }
        public int Dia { get; set; }
        public int Mes { get; set; }
    }
}
