/*
 * Row of the comandalocal table: id, description and printer name.
 */
namespace Entidades.Base
{
    public class ComandaLocal
    {
        public string IdComanda { get; set; }
        public string Descripcion { get; set; }
        public string Impresora { get; set; }
    }
}
