/*
 * Short customer row that Negocio.Base.ClientesResumido reads and saves; its statusType decides
 * between update and insert.
 */
namespace Entidades.Base
{
    public class ClientesResumido
    {
        public string IdCliente { get; set; }
        public string Nombre { get; set; }
        public string Nit { get; set; }
        public string IdTipoCliente { get; set; }
        /// <summary>
        /// Set to 1 for customers registered from the app.
        /// </summary>
        public int estado { get; set; }
        public Entidades.StatusType statusType { get; set; }
    }
}
