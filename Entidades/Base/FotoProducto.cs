/*
 * Photo string for a product, listed by ListAll in product order.
 */
namespace Entidades.Base
{
    public class FotoProducto
    {
        public string IdProducto { get; set; }
        public string Foto { get; set; }
    }
}
