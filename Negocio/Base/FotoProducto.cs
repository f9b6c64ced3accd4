/*
 * Lists every product photo from fotoproducto, ordered by idproducto.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class FotoProducto
    {
        public List<Entidades.Base.FotoProducto> ListAll()
        {
            return Conexion.Query<Entidades.Base.FotoProducto>("select idproducto, foto from fotoproducto order by idproducto");
        }
    }
}
