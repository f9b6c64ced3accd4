namespace Negocio.Base
{
    public class PedidoFood
    {
    }

    public class DetPedidoFood
    {
    }
}
