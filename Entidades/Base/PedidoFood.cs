/*
 * Order header whose detail lines are held in CollectionDetailOrder, each one a DetPedidoFood.
 */
using System.Collections.Generic;

namespace Entidades.Base
{
    public class PedidoFood
    {
        public long IdPedido { get; set; }
        public int IdVendedor { get; set; }
        public string Descripcion { get; set; }
        public List<DetPedidoFood> CollectionDetailOrder { get; set; }
    }
}
