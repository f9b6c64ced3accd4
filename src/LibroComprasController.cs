/*
 * Handles LibroCompras synchronization through three endpoints. A POST stores an uploaded list,
 * one GET calls ActualizarLibroComprasSync, and another GET returns the list from
 * GetLibroComprasForSync. Each call creates its own Negocio.Base.LibroCompras, so nothing is kept
 * between requests. The two write endpoints report exceptions as 404 with ex.Message, while the
 * read endpoint uses 500.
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
    public class LibroComprasController : ApiController
    {
        [HttpPost]
        [Route("api/LibroCompras/SynchronizeLibroCompras")]
        public HttpResponseMessage SynchronizeLibroCompras(List<LibroCompras> theList)
        {
            try
            {
                // Only null is rejected here; an empty list still goes to SyncLibroCompras and is
                // answered with "OK".
                if (theList != null)
                {
                    new Negocio.Base.LibroCompras().SyncLibroCompras(theList);
                    return Request.CreateResponse(HttpStatusCode.OK, "OK");
                }
                else return Request.CreateResponse(HttpStatusCode.NotFound, "NO DATA SENDING");
            }
            catch (Exception ex)
            {
                // With no filter, any exception from the sync becomes 404 carrying only
                // ex.Message.
                var resp = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = JsonContent.instance(ex.Message),
                    ReasonPhrase = "Not Found"
                };
                throw new HttpResponseException(resp);
            }
        }


        [HttpGet]
        [Route("api/LibroCompras/ActualizarLibroComprasSync")]
        public HttpResponseMessage ActualizarLibroComprasSync()
        {
            try
            {
                // Takes no input; success is the literal string "OK".
                new Negocio.Base.LibroCompras().ActualizarLibroComprasSync();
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
        [Route("api/LibroCompras/GetLibroComprasForSync")]
        public List<LibroCompras> GetLibroComprasForSync()
        {
            try
            {
                var libroCompras = new Negocio.Base.LibroCompras();
                var listLibroCompras = libroCompras.GetLibroComprasForSync();
                // A null list becomes 404, which the catch filter below keeps from being rewrapped
                // as 500; an empty list is returned with 200.
                if (listLibroCompras != null)
                    return listLibroCompras;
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
                // Any other exception from the fetch becomes 500 with the Utils.getMessage text.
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
