/*
 * Parameter id with its type string.
 */
namespace Entidades.Base
{
    public class ParametroGeneralMovil
    {
        public int IdParametro { get; set; }
        public string Tipo { get; set; }
    }
}
