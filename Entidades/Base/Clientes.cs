/*
 * Full customer row mapped from the cliente table; the Negocio queries use IdTipoCliente 'CLIENTE'
 * for customers and 'PROVEEDOR' for suppliers, and filter FechaRegistro by a date range.
 */
namespace Entidades.Base
{
    public class Clientes
    {
        public string IdCliente { get; set; }
        public string Nombre { get; set; }
        public string Nit { get; set; }
        public string IdTipoCliente { get; set; }
        public int IdTipoNegocio { get; set; }
        public int IdGrupo { get; set; }
        public int IdZona { get; set; }
        public string Localidad { get; set; }
        public int IdRuta { get; set; }
        public int IdSucursal { get; set; }
        public System.DateTime FechaRegistro { get; set; }
    }
}
