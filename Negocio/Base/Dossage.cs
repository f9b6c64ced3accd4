namespace Negocio.Base
{
    public class Dossage
    {
        public Entidades.Base.Dossage GetByIdDosificacion(long idDosificacion)
        {
            return Conexion.First<Entidades.Base.Dossage>("select iddosificacion, autorizacion, nrofactura, fechalimite from dosificacion where iddosificacion = @p0", idDosificacion);
        }

        // El movil informa el ultimo numero de factura emitido.
        public void UpdateDosificacion(Entidades.Base.Dossage d)
        {
            Conexion.Execute("update dosificacion set nrofactura = @p1 where iddosificacion = @p0", d.IdDosificacion, d.NroFactura);
        }
    }
}
