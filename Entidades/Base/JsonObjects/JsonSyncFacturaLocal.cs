using System.Collections.Generic;

namespace Entidades.Base.JsonObjects
{
    // Lo que un punto de venta local sincroniza: dosificaciones, turnos, facturas y su detalle.
    public class JsonSyncFacturaLocal
    {
        public List<Dossage> ListDosificaciones { get; set; }
        public List<TurnoLocal> ListTurnosLocales { get; set; }
        public List<FacturaLocal> ListFacturas { get; set; }
        public List<DetFacturaLocal> ListDetFactura { get; set; }
    }
}
