/*
 * Company row; Negocio.Base.Company reads only the one with the lowest IdEmpresa.
 */
namespace Entidades.Base
{
    public class Company
    {
        public int IdEmpresa { get; set; }
        public string RazonSocial { get; set; }
        public string Nit { get; set; }
    }
}
