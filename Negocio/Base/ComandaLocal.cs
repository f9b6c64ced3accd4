/*
 * Lists every comandalocal row, with id, description and printer, ordered by idcomanda.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class ComandaLocal
    {
        public List<Entidades.Base.ComandaLocal> GetComandaLocal()
        {
            return Conexion.Query<Entidades.Base.ComandaLocal>("select idcomanda, descripcion, impresora from comandalocal order by idcomanda");
        }
    }
}
