/*
 * Serves IonicRpt report data for purchases, sales, invoices and inventory. Each action creates a
 * fresh business-layer report object, picks a query method from the route's infrastructure value
 * (Local versus Centralizado) and sometimes from a report type, then returns what that call
 * yields. All actions share one error shape: a null result is turned into a 404
 * HttpResponseException with a JSON message, and any other exception is wrapped as a 500 using
 * Utils.getMessage(ex). The exception filter on each catch keeps the deliberate 404 from being
 * wrapped again as a 500.
 */
using Entidades;
using Entidades.Base;
using Entidades.Reports;
using BridaRia.Helpers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    /// <summary>
    /// Routes are attribute-based, so each action's URL is fixed by its Route template and every
    /// segment in those templates is required.
    /// </summary>
    public class IonicReportsController : ApiController
    {
        //Listado de compras
        [HttpGet]
        [Route("api/ionicreports/compras/{tipoInfraestructura}/{strIdSucursal}/{initDate}/{finalDate}")]
        public List<IonicRptCompras> GetCompras(string tipoInfraestructura, string strIdSucursal, string initDate, string finalDate)
        {
            Negocio.Base.IonicRptCompras objConn;
            List<IonicRptCompras> objCompras;
            try
            {
                // A new business object is created per request, and the controller keeps nothing
                // between calls.
                objConn = new Negocio.Base.IonicRptCompras();

                // The match is ordinal and case-sensitive against the enum name, so anything that
                // is not exactly "Local", for example "local" or "Centralizado", falls to the
                // centralized query.
                if (tipoInfraestructura.Equals(Helpers.Enumerator.IonicRptInfraestructura.Local.ToString()))
                {
                    // The local purchase list also passes the branch id with the dates, so
                    // strIdSucursal matters in both branches.
                    objCompras = objConn.GetCompras(strIdSucursal, initDate, finalDate);
                }
                else
                {
                    // Note the argument order: the branch id comes first here and in the local
                    // call, while the totals methods put it last; all are strings, so a swapped
                    // argument would still compile.
                    objCompras = objConn.GetComprasCentralizado(strIdSucursal, initDate, finalDate);
                }

                // Only null means not found; an empty list goes back as a normal 200 response.
                if (objCompras != null)
                    return objCompras;
                else
                {
                    var resp = new HttpResponseMessage(HttpStatusCode.NotFound);
                    resp.Content = JsonContent.instance(string.Format("No existen registros"));
                    resp.ReasonPhrase = "Not Found";
                    throw new HttpResponseException(resp);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // Any exception from the business layer surfaces here as a 500 whose body is built
                // by Utils.getMessage.
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    });
            }
        }

        //Total de compras
		[HttpGet]
        [Route("api/ionicreports/comprastotal/{tipoInfraestructura}/{strIdSucursal}/{initDate}/{finalDate}")]
        public IonicRptTotales GetComprasTotal(string tipoInfraestructura, string strIdSucursal, string initDate, string finalDate)
        {
            Negocio.Base.IonicRptTotales objConn;
            IonicRptTotales objCompras;
            try
            {
                objConn = new Negocio.Base.IonicRptTotales();

                // This uses the same case-sensitive check as the list action: "Local" takes the
                // local totals, and any other value takes the centralized ones.
                if (tipoInfraestructura.Equals(Helpers.Enumerator.IonicRptInfraestructura.Local.ToString()))
                {
                    // The local total takes only the date range; strIdSucursal is used only by the
                    // centralized call below, where it is the last argument.
                    objCompras = objConn.GetTotalCompras(initDate, finalDate);
                }
                else
                {
                    objCompras = objConn.GetTotalComprasCentralizado(initDate, finalDate, strIdSucursal);
                }

                if (objCompras != null)
                    return objCompras;
                else
                {
                    var resp = new HttpResponseMessage(HttpStatusCode.NotFound);
                    resp.Content = JsonContent.instance(string.Format("No existen registros"));
                    resp.ReasonPhrase = "Not Found";
                    throw new HttpResponseException(resp);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    });
            }
        }

        //Listado de ventas por tipo
        [HttpGet]
        [Route("api/ionicreports/ventas/{tipo}/{initDate}/{finalDate}/{tipoInfraestructura}/{strIdSucursal}")]
        public List<IonicRptVentas> GetValues(string tipo, string initDate, string finalDate, string tipoInfraestructura, string strIdSucursal)
        {
            Company objCompany;
            Negocio.Base.IonicRptVentas objConn;
            List<IonicRptVentas> objVentas;
            try
            {
                // The company record is loaded before branching because most sales queries filter
                // by its IdEmpresa. The point-of-sale queries do not use it, so a null company
                // would only make the other branches fail, as a 500.
                objCompany = new Negocio.Base.Company().Search();
                objConn = new Negocio.Base.IonicRptVentas();
                // Starts as an empty list rather than null, so a tipoInfraestructura that is
                // neither Local nor Centralizado skips both blocks and returns an empty 200
                // instead of a 404.
                objVentas = new List<Entidades.Reports.IonicRptVentas>();

                if (tipoInfraestructura.Equals(Helpers.Enumerator.IonicRptInfraestructura.Local.ToString()))
                {
                    // The tipo checks are separate ifs, not else-ifs. Because tipo can equal at
                    // most one enum name, at most one assignment runs, and an unknown tipo leaves
                    // the empty list in place.
                    if (tipo == Helpers.Enumerator.IonicRptType.Local.ToString())
                    {
                        // Local sales filter by company id and dates only; the branch id is not
                        // used on the local side.
                        objVentas = objConn.GetVentasLocal(initDate, finalDate, objCompany.IdEmpresa);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Otro.ToString())
                    {
                        // Otro and AlquilerPos have no sales query; setting null sends them to the
                        // 404 below.
                        objVentas = null;
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.AlquilerPos.ToString())
                    {
                        objVentas = null;
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Comercial.ToString())
                    {
                        // Commercial and distribution sales both filter by the company id loaded
                        // above.
                        objVentas = objConn.GetVentasComercial(initDate, finalDate, objCompany.IdEmpresa);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Distribucion.ToString())
                    {
                        objVentas = objConn.GetVentasDistribucion(initDate, finalDate, objCompany.IdEmpresa);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.PuntodeVenta.ToString())
                    {
                        // Point-of-sale sales take no company id, only the date range.
                        objVentas = objConn.GetVentasPunto(initDate, finalDate);
                    }
                }
                // This is a second independent if. Local and Centralizado are distinct names, so
                // only one of the two blocks can run.
                if (tipoInfraestructura.Equals(Helpers.Enumerator.IonicRptInfraestructura.Centralizado.ToString()))
                {
                    if (tipo == Helpers.Enumerator.IonicRptType.Local.ToString())
                    {
                        // Centralized variants add the branch id as the last argument, after the
                        // company id.
                        objVentas = objConn.GetVentasLocalCentralizado(initDate, finalDate, objCompany.IdEmpresa, strIdSucursal);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Otro.ToString())
                    {
                        objVentas = null;
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.AlquilerPos.ToString())
                    {
                        objVentas = null;
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Comercial.ToString())
                    {
                        // For tipo Comercial with Centralizado, the call receives the dates,
                        // IdEmpresa and the branch id, in that order.
                        objVentas = objConn.GetVentasComercialCentralizado(initDate, finalDate, objCompany.IdEmpresa, strIdSucursal);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Distribucion.ToString())
                    {
                        objVentas = objConn.GetVentasDistribucionCentralizado(initDate, finalDate, objCompany.IdEmpresa, strIdSucursal);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.PuntodeVenta.ToString())
                    {
                        // Centralized point-of-sale also omits the company id and passes the
                        // branch id third.
                        objVentas = objConn.GetVentasPuntoCentralizado(initDate, finalDate, strIdSucursal);
                    }
                }

                // Example: tipo Otro with either infrastructure gives null and a 404. Tipo Local
                // with infrastructure "local" in lowercase matches neither block and returns the
                // empty list.
                if (objVentas != null)
                    return objVentas;
                else
                {
                    var resp = new HttpResponseMessage(HttpStatusCode.NotFound);
                    resp.Content = JsonContent.instance(string.Format("No existen registros"));
                    resp.ReasonPhrase = "Not Found";
                    throw new HttpResponseException(resp);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // Any failure in the company lookup or in the sales queries ends here as a 500.
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    });
            }
        }

        //Totales de ventas por tipo
        [HttpGet]
        [Route("api/ionicreports/ventastotal/{tipo}/{initDate}/{finalDate}/{tipoInfraestructura}/{strIdSucursal}")]
        public IonicRptTotales GetValuesTotales(string tipo, string initDate, string finalDate, string tipoInfraestructura, string strIdSucursal)
        {
            Negocio.Base.IonicRptTotales objConn;
            IonicRptTotales objTotal;
            try
            {
                objConn = new Negocio.Base.IonicRptTotales();
                // Starts as null, unlike the sales list, so an unmatched tipo or infrastructure
                // ends in a 404.
                objTotal = null;
                if (tipoInfraestructura.Equals(Helpers.Enumerator.IonicRptInfraestructura.Local.ToString()))
                {
                    if (tipo == Helpers.Enumerator.IonicRptType.Local.ToString())
                    {
                        // Local totals take only the date range; no company id is passed here,
                        // unlike the sales list.
                        objTotal = objConn.GetVentasLocalTotal(initDate, finalDate);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Otro.ToString())
                    {
                        // Otro and AlquilerPos answer with an all-zero total (Registros, Total and
                        // Transacciones set to 0) rather than a 404, while the sales list endpoint
                        // gives a 404 for the same types.
                        objTotal = new Entidades.Reports.IonicRptTotales();
                        objTotal.Registros = 0;
                        objTotal.Total = 0;
                        objTotal.Transacciones = 0;
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.AlquilerPos.ToString())
                    {
                        objTotal = new Entidades.Reports.IonicRptTotales();
                        objTotal.Registros = 0;
                        objTotal.Total = 0;
                        objTotal.Transacciones = 0;
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Comercial.ToString())
                    {
                        objTotal = objConn.GetVentasComercialTotal(initDate, finalDate);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Distribucion.ToString())
                    {
                        objTotal = objConn.GetVentasDistribucionTotal(initDate, finalDate);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.PuntodeVenta.ToString())
                    {
                        objTotal = objConn.GetVentasPuntoTotal(initDate, finalDate);
                    }
                }
                if (tipoInfraestructura.Equals(Helpers.Enumerator.IonicRptInfraestructura.Centralizado.ToString()))
                {
                    if (tipo == Helpers.Enumerator.IonicRptType.Local.ToString())
                    {
                        // Centralized totals append the branch id after the dates.
                        objTotal = objConn.GetVentasLocalTotalCentralizado(initDate, finalDate, strIdSucursal);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Otro.ToString())
                    {
                        objTotal = new Entidades.Reports.IonicRptTotales();
                        objTotal.Registros = 0;
                        objTotal.Total = 0;
                        objTotal.Transacciones = 0;
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.AlquilerPos.ToString())
                    {
                        objTotal = new Entidades.Reports.IonicRptTotales();
                        objTotal.Registros = 0;
                        objTotal.Total = 0;
                        objTotal.Transacciones = 0;
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Comercial.ToString())
                    {
                        // Unlike the sales list, the centralized totals never receive a company
                        // id.
                        objTotal = objConn.GetVentasComercialCentralizadoTotal(initDate, finalDate, strIdSucursal);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.Distribucion.ToString())
                    {
                        objTotal = objConn.GetVentasDistribucionCentralizadoTotal(initDate, finalDate, strIdSucursal);
                    }
                    if (tipo == Helpers.Enumerator.IonicRptType.PuntodeVenta.ToString())
                    {
                        objTotal = objConn.GetVentasPuntoTotalCentralizado(initDate, finalDate, strIdSucursal);
                    }
                }

                // Example: tipo Otro returns the zero object with a 200, while an unknown tipo
                // such as "Ventas" returns a 404 because objTotal is still null.
                if (objTotal != null)
                    return objTotal;
                else
                {
                    var resp = new HttpResponseMessage(HttpStatusCode.NotFound);
                    resp.Content = JsonContent.instance(string.Format("No existen registros"));
                    resp.ReasonPhrase = "Not Found";
                    throw new HttpResponseException(resp);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    });
            }
        }

        //Listado de resumen de ventas
        [HttpGet]
        [Route("api/ionicreports/resumen/{tipo}/{initDate}/{finalDate}/{tipoInfraestructura}")]
        public string GetResumen(string tipo, string initDate, string finalDate, string tipoInfraestructura)
        {
            Negocio.Base.IonicRptResumen objConn;
            string strQueryResumen;
            try
            {
                objConn = new Negocio.Base.IonicRptResumen();
                // The summary is computed from the dates and tipo alone. The business layer
                // returns it as a ready-made string, which is passed through as the response body.
                strQueryResumen = objConn.GetResultado(initDate, finalDate, tipo);

                // An empty string counts as no data, just like null, so both give the 404.
                if (strQueryResumen != null && strQueryResumen.Length > 0)
                    return strQueryResumen;
                else
                {
                    var resp = new HttpResponseMessage(HttpStatusCode.NotFound);
                    resp.Content = JsonContent.instance(string.Format("No existen registros"));
                    resp.ReasonPhrase = "Not Found";
                    throw new HttpResponseException(resp);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    });
            }
        }

        //Search by Fact
        [HttpGet]
        [Route("api/ionicreports/facturas/{tipo}/{initDate}/{finalDate}/{tipoInfraestructura}/{strIdSucursal}")]
        public List<IonicRptFacturas> GetFacturas(string tipo, string initDate, string finalDate, string tipoInfraestructura, string strIdSucursal)
        {
            Company objCompany;
            Negocio.Base.IonicRptFacturas objFacturas;
            List<IonicRptFacturas> objListFact;

            try
            {
                // The company is loaded first because all four invoice queries take its IdEmpresa.
                objCompany = new Negocio.Base.Company().Search();
                objFacturas = new Negocio.Base.IonicRptFacturas();

                // Only the Comercial type has its own invoice queries; every other tipo, including
                // unrecognized ones, uses the general invoice queries below.
                if (tipo == Helpers.Enumerator.IonicRptType.Comercial.ToString())
                {
                    if (tipoInfraestructura.Equals(Helpers.Enumerator.IonicRptInfraestructura.Local.ToString()))
                    {
                        objListFact = objFacturas.GetFacturasComercial(initDate, finalDate, objCompany.IdEmpresa);
                    }
                    else
                    {
                        // The centralized commercial query takes the branch id first, while
                        // GetFacturasCentralizadas takes it last; keep the order when editing
                        // either call.
                        objListFact = objFacturas.GetFacturasComercialCentralizado(strIdSucursal, initDate, finalDate, objCompany.IdEmpresa);
                    }
                }
                else
                {
                    if (tipoInfraestructura.Equals(Helpers.Enumerator.IonicRptInfraestructura.Local.ToString()))
                    {
                        objListFact = objFacturas.GetFacturas(initDate, finalDate, objCompany.IdEmpresa);
                    }
                    else
                    {
                        objListFact = objFacturas.GetFacturasCentralizadas(initDate, finalDate, objCompany.IdEmpresa, strIdSucursal);
                    }
                }

                // Every path above assigns objListFact, so only a null from the business layer
                // reaches the 404.
                if (objListFact != null)
                    return objListFact;
                else
                {
                    var resp = new HttpResponseMessage(HttpStatusCode.NotFound);
                    resp.Content = JsonContent.instance(string.Format("No existen registros"));
                    resp.ReasonPhrase = "Not Found";
                    throw new HttpResponseException(resp);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // Any lookup or query exception, including one from the company search, becomes a
                // 500 here.
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    });
            }
        }

        //Listado de inventario
        [HttpGet]
        [Route("api/ionicreports/inventario/{tipoInfraestructura}/{strIdSucursal}")]
        public List<IonicRptInventario> GetInventario(string tipoInfraestructura, string strIdSucursal)
        {
            Negocio.Base.IonicRptInventario objConn;
            List<IonicRptInventario> objInventario;
            try
            {
                objConn = new Negocio.Base.IonicRptInventario();

                if (tipoInfraestructura.Equals(Helpers.Enumerator.IonicRptInfraestructura.Local.ToString()))
                {
                    // Local inventory takes no filter; the centralized call narrows the result by
                    // branch id.
                    objInventario = objConn.GetInventario();
                }
                else
                {
                    objInventario = objConn.GetInventarioCentralizado(strIdSucursal);
                }

                if (objInventario != null)
                    return objInventario;
                else
                {
                    var resp = new HttpResponseMessage(HttpStatusCode.NotFound);
                    resp.Content = JsonContent.instance(string.Format("No existen registros"));
                    resp.ReasonPhrase = "Not Found";
                    throw new HttpResponseException(resp);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // This uses the same wrapping as the other actions: the filter keeps the 404
                // intact and turns every other exception into a 500.
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    });
            }
        }
    }
}
