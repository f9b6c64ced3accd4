/*
 * Lists grupolocal rows of one type by id, either all or only those not marked occupied. An
 * unknown type gives null rather than an empty list.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class MsGrupo
    {
        public List<Entidades.Base.MsGrupos> lstGrupoLocal(string tipo)
        {
            return Conexion.Query<Entidades.Base.MsGrupos>("select idgrupo, descripcion, tipo, ocupado from grupolocal where tipo = @p0 order by idgrupo", tipo);
        }

        public List<Entidades.Base.MsGrupos> lstMesasDisponibles(string tipo)
        {
            return Conexion.Query<Entidades.Base.MsGrupos>("select idgrupo, descripcion, tipo, ocupado from grupolocal where tipo = @p0 and not ocupado order by idgrupo", tipo);
        }
    }
}
