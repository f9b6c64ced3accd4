/*
 * Transfer line: a product and a quantity under IdTraspaso.
 */
namespace Entidades.Distribucion
{
    public class DetTraspaso
    {
        public long IdTraspaso { get; set; }
        public string IdProducto { get; set; }
        public decimal Cantidad { get; set; }
    }
}
