/*
 * Groups two enums inside a static class, so they are used as Enumerator.IonicRptType.
 */
namespace BridaRia.Helpers
{
    public static class Enumerator
    {
        public enum IonicRptInfraestructura { Local, Centralizado }

        public enum IonicRptType { Local, Otro, AlquilerPos, Comercial, Distribucion, PuntodeVenta }
    }
}
