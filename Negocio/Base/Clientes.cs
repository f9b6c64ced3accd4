/*
 * Reads customer and supplier rows from the cliente table. Each query starts from the shared
 * Select column list and adds its own where and order by text. Customers and suppliers are told
 * apart by idtipocliente 'CLIENTE' or 'PROVEEDOR'. Every list comes back ordered by idcliente;
 * Search returns a single row.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class Clientes
    {
        /// <summary>
        /// Ends in a space so that the appended where and order by text joins onto it.
        /// </summary>
        private const string Select = "select idcliente, nombre, nit, idtipocliente, idtiponegocio, idgrupo, idzona, localidad, idruta, idsucursal, fecharegistro from cliente ";

        public Entidades.Base.Clientes Search(string idCliente)
        {
            return Conexion.First<Entidades.Base.Clientes>(Select + "where idcliente = @p0", idCliente);
        }

        public List<Entidades.Base.Clientes> listAll()
        {
            return Conexion.Query<Entidades.Base.Clientes>(Select + "where idtipocliente = 'CLIENTE' order by idcliente");
        }

        // Los clientes de ese tipo de negocio, grupo, zona, localidad y ruta registrados entre las fechas.
        public List<Entidades.Base.Clientes> listClientesMegaTracking(string tipo, string grupo, string zona, string localidad, string ruta, string fechaIni, string fechaFin)
        {
            // All filters must match at once. The string arguments become ints and dates through
            // SQL casts, so a non-numeric tipo, grupo, zona or ruta, or a malformed date, raises
            // an error in the database. Both date bounds are inclusive.
            return Conexion.Query<Entidades.Base.Clientes>(Select + "where idtipocliente = 'CLIENTE' and idtiponegocio = cast(@p0 as int) and idgrupo = cast(@p1 as int) and idzona = cast(@p2 as int) " +
                "and localidad = @p3 and idruta = cast(@p4 as int) and fecharegistro between cast(@p5 as date) and cast(@p6 as date) order by idcliente",
                tipo, grupo, zona, localidad, ruta, fechaIni, fechaFin);
        }

        public List<Entidades.Base.Clientes> GetProveedores()
        {
            return Conexion.Query<Entidades.Base.Clientes>(Select + "where idtipocliente = 'PROVEEDOR' order by idcliente");
        }

        /// <summary>
        /// Same as listAll, but only the customers of the branch given by idsucursal.
        /// </summary>
        public List<Entidades.Base.Clientes> listAllFilter(int idSucursal)
        {
            return Conexion.Query<Entidades.Base.Clientes>(Select + "where idtipocliente = 'CLIENTE' and idsucursal = @p0 order by idcliente", idSucursal);
        }
    }
}
