/*
 * Exposes Web API endpoints for mobile orders: list queries by seller, state and date range;
 * lookups by device identifier or by id; PDF rendering of invoices and order notes; and creation
 * and cancellation of orders. Data actions create a new Negocio.Base.PedidoMobil per call and pass
 * it an array of relation enums naming which related entities to include, then return its result.
 * PDF actions give a Telerik report to ReportProcessor and stream the rendered bytes back as a
 * download. Failures become HttpResponseException with a JSON message body: 500 for queries and
 * reports, 400 for saves and cancels, and 404 as the outer fallback when cancelling.
 */
using Entidades.Distribucion;
using BridaRia.Helpers;
using Newtonsoft.Json;
using Negocio.Base;
using ReportsTelerik.Distribucion;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace BridaRia.Controllers
{
    /// <summary>
    /// Every action is attribute-routed under api/pedidomovil, and the class has no fields, so each
    /// request works only with objects it creates itself.
    /// </summary>
    public class PedidoMovilController : ApiController
    {
        
        /// <summary>
        /// Returns orders filtered by seller, state, start date and end date. All four reach
        /// listByMap as raw route strings, so any parsing of the dates happens there. The enum
        /// array names the order's client, distributor, transport and transport assignment, plus
        /// each detail line's lot and product.
        /// </summary>
        [HttpGet]
        [Route("api/pedidomovil/list/{vendedor}/{estado}/{fechaInicio}/{fechaFin}")]
        public List<PedidoMovil> GetPedidosMap(string vendedor, string estado, string fechaInicio, string fechaFin)
        {
            try
            {
                Negocio.Base.PedidoMobil obj = new Negocio.Base.PedidoMobil();
                return obj.listByMap(vendedor, estado, fechaInicio, fechaFin,
                        new Enum[]
                        {
                            relPedidoMovil.Cliente,
                            relPedidoMovil.Distribuidor,
                            relPedidoMovil.Transporte,
                            relPedidoMovil.AsignadoTransporte,
                            relDetPedidoMovil.Lote,
                            relDetPedidoMovil.Producto
                        }
                        );
            }
            catch (Exception ex)
            {
                // Any exception from the query becomes a 500 whose JSON body is the text from
                // Utils.getMessage(ex). The original exception is not rethrown.
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }

        /// <summary>
        /// This route has four segments after api/pedidomovil (list/analitico/start/end), while the
        /// seller route has five, so the literal analitico is never bound as a seller name. It
        /// includes the same relations as GetPedidosMap, but it has no seller or state filter.
        /// </summary>
        [HttpGet]
        [Route("api/pedidomovil/list/analitico/{fechaInicio}/{fechaFin}")]
        public List<PedidoMovil> GetPedidosMegaTrackingAnalitico(string fechaInicio, string fechaFin)
        {
            try
            {
                Negocio.Base.PedidoMobil obj = new Negocio.Base.PedidoMobil();
                return obj.listByMapAnalitico(fechaInicio, fechaFin,
                        new Enum[]
                        {
                            relPedidoMovil.Cliente,
                            relPedidoMovil.Distribuidor,
                            relPedidoMovil.Transporte,
                            relPedidoMovil.AsignadoTransporte,
                            relDetPedidoMovil.Lote,
                            relDetPedidoMovil.Producto
                        }
                        );
            }
            catch (Exception ex)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }


        /// <summary>
        /// Transport-side variant of GetPedidosMap with the same filters. The relation list swaps
        /// Transporte for ClienteOff, so the returned orders include that relation instead.
        /// </summary>
        [HttpGet]
        [Route("api/pedidomovil/listtransportista/{vendedor}/{estado}/{fechaInicio}/{fechaFin}")]
        public List<PedidoMovil> GetPedidosMapTransportista(string vendedor, string estado, string fechaInicio, string fechaFin)
        {
            try
            {
                Negocio.Base.PedidoMobil obj = new Negocio.Base.PedidoMobil();
                return obj.listByMapTransportista(vendedor, estado, fechaInicio, fechaFin,
                        new Enum[]
                        {
                            relPedidoMovil.Cliente,
                            relPedidoMovil.Distribuidor,
                            relPedidoMovil.ClienteOff,
                            relPedidoMovil.AsignadoTransporte,
                            relDetPedidoMovil.Lote,
                            relDetPedidoMovil.Producto
                        }
                        );
            }
            catch (Exception ex)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }

        /// <summary>
        /// Looks up the orders tied to a device identifier through listByTransportista, including
        /// only the distributor and the detail products. The single-segment route list/{Imei} does
        /// not overlap the longer list routes above. Only a null result gives 404; an empty list is
        /// still returned with 200.
        /// </summary>
        [HttpGet]
        [Route("api/pedidomovil/list/{Imei}")]
        public HttpResponseMessage GetValues(string Imei)
        {
            HttpResponseMessage response = null;

            try
            {
                Negocio.Base.PedidoMobil obj = new Negocio.Base.PedidoMobil();
                List<PedidoMovil> pedidos = obj.listByTransportista(Imei, new Enum[]
                                {
                                    relPedidoMovil.Distribuidor,
                                    relDetPedidoMovil.Producto
                                }
                            );

                if (pedidos != null)
                {
                    response = Request.CreateResponse(HttpStatusCode.OK, pedidos);
                }
                else
                {
                    // This 404 body is a plain string serialized by content negotiation, not by
                    // the JsonContent helper used for the error responses.
                    response = Request.CreateResponse(HttpStatusCode.NotFound, "Pedidos No Encontrados.!");
                }

                return response;
            }
            catch (Exception ex)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }
        /// <summary>
        /// Fetches one order with its distributor and each detail line's product and lot. The
        /// result is sent with 200 whatever Search returns, because there is no NotFound branch as
        /// in GetValues.
        /// </summary>
        [Route("api/pedidomovil/getpedido/{id}")]
        [HttpGet]
        public HttpResponseMessage GetPedidoById(long id)
        {
            try
            {
                var objPedidoMovil = new Negocio.Base.PedidoMobil().Search(id,
                                new Enum[]
                                {
                                    relPedidoMovil.Distribuidor,
                                    relDetPedidoMovil.Producto,
                                    relDetPedidoMovil.Lote
                                });
                return Request.CreateResponse(HttpStatusCode.OK, objPedidoMovil);
            }
            catch (Exception ex)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }

        /// <summary>
        /// Renders an invoice PDF from the order posted in the body. Nothing is reloaded by id, so
        /// the report shows exactly the posted values.
        /// </summary>
        [HttpPost]
        [Route("api/pedidomovil/factura/pdf")]
        public HttpResponseMessage GetFacturaPdf(PedidoMovil objPedidoMovil)
        {
            try
            {                
                // The report is built around the posted order. A new ReportProcessor and
                // InstanceReportSource are created on each call, and the report is set as the
                // source document before rendering.
                RptFactura report = new RptFactura(objPedidoMovil);
                ReportProcessor reportProcessor = new ReportProcessor();
                InstanceReportSource instanceReportSource = new InstanceReportSource();

                instanceReportSource.ReportDocument = report;
                // The third argument is the device-info table; null renders with the PDF
                // extension's default settings. The whole file comes back in memory as
                // DocumentBytes.
                RenderingResult result = reportProcessor.RenderReport("PDF", instanceReportSource, null);
                // The file name is the report's DocumentName plus the extension the renderer
                // reports. For example, a document named Factura rendered as pdf gives
                // Factura.pdf.
                string fileName = result.DocumentName + "." + result.Extension;

                var response = new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new ByteArrayContent(result.DocumentBytes)
                };
                response.Content.Headers.ContentDisposition =
                    new ContentDispositionHeaderValue("attachment")
                    {
                        FileName = fileName
                    };

                // The generic binary type and the attachment disposition set above tell clients to
                // download the file instead of displaying it.
                response.Content.Headers.ContentType =
                    new MediaTypeHeaderValue("application/octet-stream");

                return response;
            }
            catch (Exception ex)
            {
                // Writes the full exception text, stack trace included, to the Windows Application
                // log with event id 101 and category 1 before answering 500. If logging itself
                // throws, control leaves the catch block before the 500 below is built.
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Application";
                    eventLog.WriteEntry("Log Factura PDF:" + ex.ToString(), EventLogEntryType.Error, 101, 1);
                }

                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }

        /// <summary>
        /// Renders an order-note PDF from the posted order. The layout is chosen from the default
        /// general parameters, which are read again on every call.
        /// </summary>
        [HttpPost]
        [Route("api/pedidomovil/nota/pdf")]
        public HttpResponseMessage GetNotaPdf(PedidoMovil objPedidoMovil)
        {
            try
            {
                var instanceReportSource = new InstanceReportSource();

                ReportProcessor reportProcessor = new ReportProcessor();

                var objParams = new Negocio.Base.ParametroGeneralMovil().searchAllofDefault();

                // This is an exact, case-sensitive comparison: only a Tipo equal to AVICOLA uses
                // RptNotaAvicola, and any other value, including null, falls through to RptNota.
                // If searchAllofDefault returns null, reading Tipo throws and the request ends as
                // a logged 500.
                if (objParams.Tipo == "AVICOLA")
                {
                    RptNotaAvicola report = new RptNotaAvicola(objPedidoMovil);

                    instanceReportSource.ReportDocument = report;
                }
                else
                {
                    RptNota report = new RptNota(objPedidoMovil);

                    instanceReportSource.ReportDocument = report;
                }

                RenderingResult result = reportProcessor.RenderReport("PDF", instanceReportSource, null);

                string fileName = result.DocumentName + "." + result.Extension;

                var response = new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new ByteArrayContent(result.DocumentBytes)
                };
                response.Content.Headers.ContentDisposition =
                    new ContentDispositionHeaderValue("attachment")
                    {
                        FileName = fileName
                    };

                response.Content.Headers.ContentType =
                    new MediaTypeHeaderValue("application/octet-stream");

                return response;
            }
            catch (Exception ex)
            {
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Application";
                    eventLog.WriteEntry("Log Nota PDF: " + ex.ToString(), EventLogEntryType.Error, 101, 1);
                }

                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }

        //Utilizado para obtener Nota de Pedido pdf para descargar en APP
        [HttpGet]
        [Route("api/pedidomovil/app/pdf/{id}")]
        public HttpResponseMessage GetAppPdf(long id)
        {
            // Produces the same output as GetNotaPdf, but the order is loaded by id, with its
            // distributor and each detail line's product and lot, instead of being taken from a
            // request body. The app therefore needs only the id in a GET.
            try
            {
                var objPedidoMovil = new Negocio.Base.PedidoMobil().Search(id,
                                new Enum[]
                                {
                                    relPedidoMovil.Distribuidor,
                                    relDetPedidoMovil.Producto,
                                    relDetPedidoMovil.Lote
                                });

                var instanceReportSource = new InstanceReportSource();

                var objParams = new Negocio.Base.ParametroGeneralMovil().searchAllofDefault();

                ReportProcessor reportProcessor = new ReportProcessor();

                if (objParams.Tipo == "AVICOLA")
                {
                    RptNotaAvicola report = new RptNotaAvicola(objPedidoMovil);

                    instanceReportSource.ReportDocument = report;
                }
                else
                {
                    RptNota report = new RptNota(objPedidoMovil);

                    instanceReportSource.ReportDocument = report;
                }

                RenderingResult result = reportProcessor.RenderReport("PDF", instanceReportSource, null);

                string fileName = result.DocumentName + "." + result.Extension;

                var response = new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new ByteArrayContent(result.DocumentBytes)
                };
                response.Content.Headers.ContentDisposition =
                    new ContentDispositionHeaderValue("attachment")
                    {
                        FileName = fileName
                    };

                response.Content.Headers.ContentType =
                    new MediaTypeHeaderValue("application/octet-stream");

                return response;
            }
            catch (Exception ex)
            {
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Application";
                    // Uses the same log prefix as GetNotaPdf, so entries from the two note
                    // endpoints cannot be told apart by their prefix.
                    eventLog.WriteEntry("Log Nota PDF: " + ex.ToString(), EventLogEntryType.Error, 101, 1);
                }
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }

       

        /// <summary>
        /// Creates an order from the posted body. ModelState is checked first, so binding or
        /// annotation failures get a 400 without the business layer being called.
        /// </summary>
        [HttpPost]
        [Route("api/pedidomovil/")]
        public HttpResponseMessage PostValue(PedidoMovil objPedido)
        {
           

            if (ModelState.IsValid)
            {
                try
                {
                    var objPedidos = new Negocio.Base.PedidoMobil();
                    // The status is set here, overwriting anything the client sent, so a posted
                    // status value never reaches Save.
                    objPedido.statusType = Entidades.StatusType.Nuevo;

                    objPedidos.Save(objPedido);

                    // IdPedido is read after Save, so both the body and the Location header carry
                    // whatever id Save left on the object. The body is that id as a string.
                    var response = Request.CreateResponse(HttpStatusCode.Created, objPedido.IdPedido.ToString());
                    // Location is the request's absolute URI with /id appended. For example, a
                    // request URI ending in api/pedidomovil with id 42 gives
                    // .../api/pedidomovil/42.
                    response.Headers.Location = new Uri(Request.RequestUri.AbsoluteUri + "/" + objPedido.IdPedido);

                    return response;
                }
                catch (Exception ex)
                {
                    var notValid = new HttpResponseMessage(HttpStatusCode.BadRequest);
                    notValid.Content = JsonContent.instance(string.Format("Modelo no valido"));
                    // Save errors become 400, not 500, and the body stays the fixed Modelo no
                    // valido text. The exception message goes into the reason phrase with CR and
                    // LF turned into spaces, because an HTTP status line cannot hold line breaks.
                    notValid.ReasonPhrase = "Not Valid " + ex.Message.Replace('\r', ' ').Replace('\n', ' ');
                    throw new HttpResponseException(notValid);
                }

            }
            else
            {
                var notValid = new HttpResponseMessage(HttpStatusCode.BadRequest);
                notValid.Content = JsonContent.instance(string.Format("Modelo no valido"));
                notValid.ReasonPhrase = "Not Valid";
                throw new HttpResponseException(notValid);
            }
        }

        /// <summary>
        /// Follows the same flow as PostValue under a separate route for the client app, including
        /// the 400 with the message in the reason phrase when Save fails.
        /// </summary>
        [HttpPost]
        [Route("api/pedidomovil/appcliente")]
        public HttpResponseMessage PostValueAppCliente(PedidoMovil objPedido)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var objPedidos = new Negocio.Base.PedidoMobil();
                    objPedido.statusType = Entidades.StatusType.Nuevo;

                    objPedidos.Save(objPedido);

                    var response = Request.CreateResponse(HttpStatusCode.Created, objPedido.IdPedido.ToString());
                    response.Headers.Location = new Uri(Request.RequestUri.AbsoluteUri + "/" + objPedido.IdPedido);

                    return response;
                }
                catch (Exception ex)
                {
                    var notValid = new HttpResponseMessage(HttpStatusCode.BadRequest);
                    notValid.Content = JsonContent.instance(string.Format("Modelo no valido"));
                    notValid.ReasonPhrase = "Not Valid " + ex.Message.Replace('\r', ' ').Replace('\n', ' ');
                    throw new HttpResponseException(notValid);
                }

            }
            else
            {
                var notValid = new HttpResponseMessage(HttpStatusCode.BadRequest);
                notValid.Content = JsonContent.instance(string.Format("Modelo no valido"));
                notValid.ReasonPhrase = "Not Valid";
                throw new HttpResponseException(notValid);
            }       
        }

        /// <summary>
        /// Cancels the order named in the route. Any IdPedido in the body is overwritten with the
        /// route id, so the URL decides which order AnularPedido receives.
        /// </summary>
        [HttpPut]
        [Route("api/pedidomovil/appcliente/anular/{id}")]
        public HttpResponseMessage AnularPedido(long id, PedidoMovil objPedido)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    try
                    {                       
                        objPedido.IdPedido = id;
                        new Negocio.Base.PedidoMobil().AnularPedido(objPedido);                        
                        // Success answers 201 with the id as the body and a Location header built
                        // the same way as in PostValue.
                        var response = Request.CreateResponse(HttpStatusCode.Created, objPedido.IdPedido.ToString());
                        response.Headers.Location = new Uri(Request.RequestUri.AbsoluteUri + "/" + objPedido.IdPedido);

                        return response;
                    }
                    catch (Exception ex)
                    {
                        // Unlike the create endpoints, this path drops the exception message, so
                        // the client gets only a bare 400 with the fixed body.
                        var notValid = new HttpResponseMessage(HttpStatusCode.BadRequest);
                        notValid.Content = JsonContent.instance(string.Format("Modelo no valido"));
                        notValid.ReasonPhrase = "Not Valid";
                        throw new HttpResponseException(notValid);
                    }

                }
                else
                {
                    var notValid = new HttpResponseMessage(HttpStatusCode.BadRequest);
                    notValid.Content = JsonContent.instance(string.Format("Modelo no valido"));
                    notValid.ReasonPhrase = "Not Valid";
                    throw new HttpResponseException(notValid);
                }

            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // The filter lets the 400 responses thrown above pass out unchanged. Any other
                // exception that reaches here becomes a 404 carrying its raw message.
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = JsonContent.instance(ex.Message),
                    ReasonPhrase = "Not Found"
                });
            }

        }

    }
}
