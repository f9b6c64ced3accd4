/*
 * Reads sellers from vendedor: one by id, all of them, or those of a branch. Reads return null
 * when nothing matches. The device-code lookup is handed to Distribucion.VendedorDistribucion.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class Vendedor
    {
        public Entidades.Distribucion.VendedorDistribucion Search(int idVendedor)
        {
            return Conexion.First<Entidades.Distribucion.VendedorDistribucion>("select idvendedor, nombre, idsucursal from vendedor where idvendedor = @p0", idVendedor);
        }

        public Entidades.Distribucion.VendedorDistribucion SearchByImei(string imei)
        {
            return new Distribucion.VendedorDistribucion().SearchByImei(imei);
        }

        public List<Entidades.Distribucion.VendedorDistribucion> ListVendedores()
        {
            return Conexion.Query<Entidades.Distribucion.VendedorDistribucion>("select idvendedor, nombre, idsucursal from vendedor order by idvendedor");
        }

        /// <summary>
        /// The branch id comes as text and is cast to int by the database; a non-numeric value
        /// makes the query fail.
        /// </summary>
        public List<Entidades.Distribucion.VendedorDistribucion> SearchBySucursal(string idSucursal)
        {
            return Conexion.Query<Entidades.Distribucion.VendedorDistribucion>("select idvendedor, nombre, idsucursal from vendedor where idsucursal = cast(@p0 as int) order by idvendedor", idSucursal);
        }
    }
}
