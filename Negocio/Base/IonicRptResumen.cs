namespace Negocio.Base
{
    public class IonicRptResumen
    {
        // Resumen por dia de las ventas del tipo, en JSON: fecha, registros y total.
        public string GetResultado(string initDate, string finalDate, string tipo)
        {
            return Conexion.Scalar("select json_agg(r)::text from (select fecha::date as fecha, count(*) as registros, sum(total) as total from ionicventas " + IonicRptVentas.Filtro +
                "group by fecha::date order by 1) r", tipo, initDate, finalDate, null) as string;
        }
    }
}
