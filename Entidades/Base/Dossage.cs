/*
 * Dosification row keyed by IdDosificacion; NroFactura is the only field UpdateDosificacion
 * changes.
 */
namespace Entidades.Base
{
    public class Dossage
    {
        public long IdDosificacion { get; set; }
        public string Autorizacion { get; set; }
        public long NroFactura { get; set; }
        public System.DateTime FechaLimite { get; set; }
    }
}
