/*
 * Reads and writes the short customer form in the cliente table. Save sends an entity to an update
 * or an insert according to its statusType. Insertar_Cliente_App sets the type and the state
 * before it calls the shared insert.
 */
using System.Collections.Generic;

namespace Negocio.Base
{
    public class ClientesResumido
    {
        private const string Select = "select idcliente, nombre, nit, idtipocliente, estado from cliente ";

        public List<Entidades.Base.ClientesResumido> listAll()
        {
            return Conexion.Query<Entidades.Base.ClientesResumido>(Select + "order by idcliente");
        }

        public Entidades.Base.ClientesResumido Search(string idCliente)
        {
            return Conexion.First<Entidades.Base.ClientesResumido>(Select + "where idcliente = @p0", idCliente);
        }

        public void Save(Entidades.Base.ClientesResumido c)
        {
            // Only UPDATE and Modificado update; every other StatusType value, Nuevo and INSERT
            // included, inserts a new row.
            if (c.statusType == Entidades.StatusType.UPDATE || c.statusType == Entidades.StatusType.Modificado)
                Actualizar_Cliente_App(c);
            else
                Insertar(c);
        }

        private void Insertar(Entidades.Base.ClientesResumido c)
        {
            Conexion.Execute("insert into cliente (idcliente, nombre, nit, idtipocliente, estado) values (@p0, @p1, @p2, @p3, @p4)",
                c.IdCliente, c.Nombre, c.Nit, c.IdTipoCliente, c.estado);
        }

        // Un cliente registrado desde la app es un CLIENTE activo.
        public void Insertar_Cliente_App(Entidades.Base.ClientesResumido c)
        {
            // Sets the fields on the caller's own object, so after the call that object shows the
            // stored type and state.
            c.IdTipoCliente = "CLIENTE";
            c.estado = 1;
            Insertar(c);
        }

        public void Actualizar_Cliente_App(Entidades.Base.ClientesResumido c)
        {
            // Leaves idtipocliente as stored; an idcliente that does not exist updates no rows.
            Conexion.Execute("update cliente set nombre = @p1, nit = @p2, estado = @p3 where idcliente = @p0", c.IdCliente, c.Nombre, c.Nit, c.estado);
        }
    }
}
