/*
 * Reads and saves per-device parameters keyed by the device code: the assigned user, the two
 * warehouse ids, the dosage id and the status. Reads return null when no row matches.
 */
namespace Negocio.Base
{
    public class ParametroMobil
    {
        private const string Select = "select idcodigo, idusuario, idalmacenp, idalmacenv, iddosificacion, estado from parametromobil ";

        // Los parametros del dispositivo (IMEI).
        public Entidades.Base.ParametroMobil searchAllofDefault(string imei)
        {
            return Conexion.First<Entidades.Base.ParametroMobil>(Select + "where idcodigo = @p0", imei);
        }

        /// <summary>
        /// The seller id arrives as text and the database casts it to int. When several devices
        /// share the user, the one with the lowest code is returned.
        /// </summary>
        public Entidades.Base.ParametroMobil searchByIdVendedor(string idVendedor)
        {
            return Conexion.First<Entidades.Base.ParametroMobil>(Select + "where idusuario = cast(@p0 as int) order by idcodigo limit 1", idVendedor);
        }

        /// <summary>
        /// UPDATE and Modificado update the row by code. Any other status inserts, sending the
        /// caller's IdCodigo as the key rather than reading back a generated one.
        /// </summary>
        public void Save(Entidades.Base.ParametroMobil p)
        {
            if (p.statusType == Entidades.StatusType.UPDATE || p.statusType == Entidades.StatusType.Modificado)
                Conexion.Execute("update parametromobil set idusuario = @p1, idalmacenp = @p2, idalmacenv = @p3, iddosificacion = @p4, estado = @p5 where idcodigo = @p0",
                    p.IdCodigo, p.IdUsuario, p.IdAlmacenP, p.IdAlmacenV, p.IdDosificacion, p.Estado);
            else
                Conexion.Execute("insert into parametromobil (idcodigo, idusuario, idalmacenp, idalmacenv, iddosificacion, estado) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                    p.IdCodigo, p.IdUsuario, p.IdAlmacenP, p.IdAlmacenV, p.IdDosificacion, p.Estado);
        }
    }
}
