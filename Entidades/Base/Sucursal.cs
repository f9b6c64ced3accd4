/*
 * Branch id and description row.
 */
namespace Entidades.Base
{
    public class Sucursal
    {
        public int IdSucursal { get; set; }
        public string Descripcion { get; set; }
    }
}
