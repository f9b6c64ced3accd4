/*
 * Order report row that puts order header fields next to the product, quantity and price of one
 * line.
 */
namespace Entidades.Reports
{
    public class RptPedidoFood
    {
        public long IdPedido { get; set; }
        public System.DateTime Fecha { get; set; }
        public string Descripcion { get; set; }
        public int IdVendedor { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
        public string IdProducto { get; set; }
        public string DescripcionProducto { get; set; }
    }
}
