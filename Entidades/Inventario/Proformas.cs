/*
 * Proforma header for a customer and a seller, with its total, a StatusType and its DetProforma
 * lines in Detalle.
 */
using System;
using System.Collections.Generic;

namespace Entidades.Inventario
{
    public class Proformas
    {
        public long IdProforma { get; set; }
        public string IdCliente { get; set; }
        public int IdVendedor { get; set; }
        public DateTime Fecha { get; set; }
        public decimal Total { get; set; }
        public StatusType statusType { get; set; }
        public List<DetProforma> Detalle { get; set; }
    }
}
