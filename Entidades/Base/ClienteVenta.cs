/*
 * Nit and business name pair that searchByNit looks up by nit.
 */
namespace Entidades.Base
{
    public class ClienteVenta
    {
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
    }
}
