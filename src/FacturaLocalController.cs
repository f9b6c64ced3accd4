/*
 * Carries the invoice sync exchange through four endpoints. Two POSTs pass uploaded data to the
 * business layer: a JsonSyncFacturaLocal bundle and a list of DetFacturaLocal lines. One GET calls
 * ActualizarFacturaLocalSync, and another GET assembles a bundle from four ...ForSync lists. Each
 * call builds fresh business objects, so nothing persists between requests. The POSTs and the
 * update GET answer "OK" on success and report exceptions as 404 with ex.Message, while the bundle
 * GET uses 500.
 */
using Entidades.Base;
using Entidades.Base.JsonObjects;
using BridaRia.Helpers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class FacturaLocalController : ApiController
    {

        [HttpPost]
        [Route("api/FacturaLocal/SynchronizeFacturas")]
        public HttpResponseMessage SynchronizeFacturaLocal(JsonSyncFacturaLocal theData)
        {
            try
            {
                if (theData != null)
                {
                    // The whole bundle goes to Dossage.SyncDossage rather than to an invoice
                    // class; a null body yields 404 "NO DATA SENDING" without calling it.
                    new Negocio.Base.Dossage().SyncDossage(theData);
                    return Request.CreateResponse(HttpStatusCode.OK, "OK");
                }
                else return Request.CreateResponse(HttpStatusCode.NotFound, "NO DATA SENDING");
            }
            catch (Exception ex)
            {
                var resp = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = JsonContent.instance(ex.Message),
                    ReasonPhrase = "Not Found"
                };
                throw new HttpResponseException(resp);
            }
        }


        [HttpPost]
        [Route("api/FacturaLocal/SynchronizeDetFacturas")]
        public HttpResponseMessage SynchronizeDetFacturaLocal(List<DetFacturaLocal> theList)
        {
            try
            {
                // Unlike the bundle endpoint, an empty list is rejected too: zero lines gets the
                // same 404 as null and SyncDetFacturaLocal is not called.
                if (theList != null && theList.Count > 0)
                {
                    new Negocio.Base.DetFacturaLocal().SyncDetFacturaLocal(theList);
                    return Request.CreateResponse(HttpStatusCode.OK, "OK");
                }
                else return Request.CreateResponse(HttpStatusCode.NotFound, "NO DATA SENDING");
            }
            catch (Exception ex)
            {
                // With no filter, every exception here becomes 404 carrying only its Message.
                var resp = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = JsonContent.instance(ex.Message),
                    ReasonPhrase = "Not Found"
                };
                throw new HttpResponseException(resp);
            }
        }


        [HttpGet]
        [Route("api/FacturaLocal/ActualizarFacturasSync")]
        public HttpResponseMessage ActualizarFacturasSync()
        {
            try
            {
                // Takes no input; the work is delegated entirely, and the reply is either "OK" or
                // a 404 with the exception message.
                new Negocio.Base.FacturaLocal().ActualizarFacturaLocalSync();
                return Request.CreateResponse(HttpStatusCode.OK, "OK");
            }
            catch (Exception ex)
            {
                var resp = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = JsonContent.instance(ex.Message),
                    ReasonPhrase = "Not Found"
                };
                throw new HttpResponseException(resp);
            }
        }


        [HttpGet]
        [Route("api/FacturaLocal/GetFacturasLocalForSync")]
        public JsonSyncFacturaLocal GetFacturasLocalForSync()
        {
            try
            {
                // The four lists are fetched one after another from separate business objects and
                // assigned unchanged, so whatever each method returns, including null, lands in
                // the bundle.
                var objJsonSyncFacturaLocal = new JsonSyncFacturaLocal();
                var dosif = new Negocio.Base.Dossage();
                var listDosificaciones = dosif.GetDosificacionForSync();

                var turnoLocal = new Negocio.Base.TurnoLocal();
                var listTurnosLocales = turnoLocal.GetTurnoLocalForSync();

                var factura = new Negocio.Base.FacturaLocal();
                var listFacturas = factura.GetFacturaLocalForSync();

                var detFactura = new Negocio.Base.DetFacturaLocal();
                var listDetFactura = detFactura.GetDetFacturaLocalForSync();

                // Property order matches the fetch order: dosages, local shifts, invoices, then
                // invoice details.
                objJsonSyncFacturaLocal.ListDosificaciones = listDosificaciones;
                objJsonSyncFacturaLocal.ListTurnosLocales = listTurnosLocales;
                objJsonSyncFacturaLocal.ListFacturas = listFacturas;
                objJsonSyncFacturaLocal.ListDetFactura = listDetFactura;


                if (objJsonSyncFacturaLocal != null)
                    return objJsonSyncFacturaLocal;
                else
                {
                    var resp = new HttpResponseMessage(HttpStatusCode.NotFound)
                    {
                        Content = JsonContent.instance(string.Format("No existen registros")),
                        ReasonPhrase = "Not Found"
                    };
                    throw new HttpResponseException(resp);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // An exception from any of the four fetches aborts the whole bundle and becomes
                // 500; the filter stops an HttpResponseException from being rewrapped.
                var resp = new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                };
                throw new HttpResponseException(resp);
            }
        }
    }
}
