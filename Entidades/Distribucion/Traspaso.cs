/*
 * Transfer from IdAlmacenOrigen to IdAlmacenDestino, with its lines in Detalle; the only
 * relTraspaso value, cDetTraspaso, names that detail relation.
 */
using System;
using System.Collections.Generic;

namespace Entidades.Distribucion
{
    public enum relTraspaso { cDetTraspaso }

    public class Traspaso
    {
        public long IdTraspaso { get; set; }
        public string Descripcion { get; set; }
        public int IdAlmacenOrigen { get; set; }
        public int IdAlmacenDestino { get; set; }
        public DateTime Fecha { get; set; }
        public StatusType statusType { get; set; }
        public List<DetTraspaso> Detalle { get; set; }
    }
}
