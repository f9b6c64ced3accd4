/*
 * Status id and description row, listed by GetEstados.
 */
namespace Entidades.Base
{
    public class Estados
    {
        public int IdEstado { get; set; }
        public string Descripcion { get; set; }
    }
}
