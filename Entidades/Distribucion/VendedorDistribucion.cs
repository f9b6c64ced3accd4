/*
 * Seller with a name and a branch id; PedidoMovil uses this type for both Distribuidor and
 * AsignadoTransporte.
 */
namespace Entidades.Distribucion
{
    public class VendedorDistribucion
    {
        public int IdVendedor { get; set; }
        public string Nombre { get; set; }
        public int idSucursal { get; set; }
    }
}
