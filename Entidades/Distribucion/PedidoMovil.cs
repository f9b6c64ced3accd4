/*
 * Mobile order with its lines, plus enums that name the related objects to load. Each
 * relPedidoMovil value has the same name as a PedidoMovil property, and each relDetPedidoMovil
 * value matches a DetPedidoMovil property. The Id fields hold the keys; the related object
 * properties are null until something sets them.
 */
using System;
using System.Collections.Generic;

namespace Entidades.Distribucion
{
    // Los objetos relacionados que se llenan al leer un pedido.
    public enum relPedidoMovil { Cliente, Distribuidor, Transporte, AsignadoTransporte, ClienteOff }

    /// <summary>
    /// Lote and Producto match the DetPedidoMovil properties that hold the lot and the product of
    /// each line.
    /// </summary>
    public enum relDetPedidoMovil { Lote, Producto }

    public class PedidoMovil
    {
        public long IdPedido { get; set; }
        public int IdVendedor { get; set; }
        public string IdCliente { get; set; }
        public int IdTransportista { get; set; }
        public DateTime Fecha { get; set; }
        public string Estado { get; set; }
        public decimal Total { get; set; }
        public StatusType statusType { get; set; }
        public List<DetPedidoMovil> Detalle { get; set; }
        public Base.Clientes Cliente { get; set; }
        public VendedorDistribucion Distribuidor { get; set; }
        public Transportista Transporte { get; set; }
        /// <summary>
        /// Uses the same VendedorDistribucion type as Distribuidor, while Transporte is a
        /// Transportista.
        /// </summary>
        public VendedorDistribucion AsignadoTransporte { get; set; }
        /// <summary>
        /// Holds the short ClientesResumido form, while Cliente holds the full Clientes row.
        /// </summary>
        public Base.ClientesResumido ClienteOff { get; set; }
    }

    public class DetPedidoMovil
    {
        public string IdProducto { get; set; }
        public string IdLote { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
        public Lote Lote { get; set; }
        public Base.Product Producto { get; set; }
    }
}
