/*
 * Reason id and description row.
 */
namespace Entidades.Distribucion
{
    public class Motivo
    {
        public int IdMotivo { get; set; }
        public string Descripcion { get; set; }
    }
}
