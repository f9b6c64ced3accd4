/*
 * Account id and description row, listed by GetCuentas in id order.
 */
namespace Entidades.Base
{
    public class Cuentas
    {
        public int IdCuenta { get; set; }
        public string Descripcion { get; set; }
    }
}
