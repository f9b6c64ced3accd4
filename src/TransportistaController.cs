/*
 * Returns the Transportista list from the distribution business layer at a fixed route. A null
 * list becomes a 404, and any other exception becomes a 500 via Utils.getMessage.
 */
using Entidades.Distribucion;
using BridaRia.Helpers;
using Negocio.Distribucion;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class TransportistaController : ApiController
    {
        //Lista de Transportistas
        [HttpGet]
        [Route("api/transportista/")]
        public List<Entidades.Distribucion.Transportista> GetTransportistas()
        {
            // Both Entidades.Distribucion and Negocio.Distribucion are imported and each has a
            // Transportista type, so every use is fully qualified to avoid an ambiguous name.
            Negocio.Distribucion.Transportista objConn;
            List<Entidades.Distribucion.Transportista> objTransportistas;
            try
            {
                objConn = new Negocio.Distribucion.Transportista();
                objTransportistas = objConn.ListTransportistas();
                // An empty list is still returned with a 200; only null maps to a 404.
                if (objTransportistas != null)
                    return objTransportistas;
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
                // Exceptions other than the 404 above become a 500 here.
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
