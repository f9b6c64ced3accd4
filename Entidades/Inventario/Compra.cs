/*
 * Purchase header for a branch and a supplier, with its lines in Detalle; the purchase report and
 * totals read the compra table by fecha and idsucursal.
 */
using System;
using System.Collections.Generic;

namespace Entidades.Inventario
{
    public class Compra
    {
        public long IdCompra { get; set; }
        public int IdSucursal { get; set; }
        public string IdProveedor { get; set; }
        public DateTime Fecha { get; set; }
        public decimal Total { get; set; }
        public StatusType StatusType { get; set; }
        public List<DetCompra> Detalle { get; set; }
    }
}
