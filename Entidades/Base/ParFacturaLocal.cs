/*
 * Pair of a local name and an address.
 */
namespace Entidades.Base
{
    public class ParFacturaLocal
    {
        public string NombreLocal { get; set; }
        public string Direccion { get; set; }
    }
}
