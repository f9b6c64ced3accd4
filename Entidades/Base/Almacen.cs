/*
 * Warehouse row as read by Negocio.Base.Almacen, tied to a branch through IdSucursal.
 */
namespace Entidades.Base
{
    public class Almacen
    {
        public int IdAlmacen { get; set; }
        public string Descripcion { get; set; }
        public int IdSucursal { get; set; }
    }
}
