/*
 * Id and description row of the TiempoLocal list.
 */
namespace Entidades.Base
{
    public class TiempoLocal
    {
        public int IdTiempo { get; set; }
        public string Descripcion { get; set; }
    }
}
