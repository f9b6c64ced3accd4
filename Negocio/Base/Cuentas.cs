/*
 * Lists every account from the cuentas table, ordered by idcuenta.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class Cuentas
    {
        public List<Entidades.Base.Cuentas> GetCuentas()
        {
            return Conexion.Query<Entidades.Base.Cuentas>("select idcuenta, descripcion from cuentas order by idcuenta");
        }
    }
}
