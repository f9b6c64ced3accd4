/*
 * Finds the seller whose id is the user assigned to a device code, by joining vendedor to
 * parametromobil. Returns the first match, or null.
 */
namespace Negocio.Distribucion
{
    public class VendedorDistribucion
    {
        // El vendedor que es usuario del dispositivo (IMEI).
        public Entidades.Distribucion.VendedorDistribucion SearchByImei(string imei)
        {
            return Conexion.First<Entidades.Distribucion.VendedorDistribucion>("select v.idvendedor, v.nombre, v.idsucursal from vendedor v join parametromobil m on m.idusuario = v.idvendedor where m.idcodigo = @p0", imei);
        }
    }
}
