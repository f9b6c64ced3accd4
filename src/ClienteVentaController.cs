/*
 * Looks up one ClienteVenta by the NIT passed as id and returns it as the response body. A null
 * result from the business layer becomes a 404 with a JSON message, and any other failure becomes
 * a 500 carrying Utils.getMessage(ex).
 */
using Entidades.Base;
using BridaRia.Helpers;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class ClienteVentaController : ApiController
    {
        //Metodo get Buscar Cliente Venta por NIT
        [HttpGet]
        public ClienteVenta GetValue(string id)
        {
            Negocio.Base.ClienteVenta objConn;
            Entidades.Base.ClienteVenta objClienteVenta;
            try
            {
                objConn = new Negocio.Base.ClienteVenta();
                objClienteVenta = objConn.searchByNit(id);

                if (objClienteVenta != null)
                    return objClienteVenta;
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
                // The filter above lets the 404 thrown inside the try pass out unchanged; without
                // it, that 404 would be wrapped again here as a 500.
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
