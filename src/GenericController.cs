/*
 * Runs a generic query chosen by an integer tipo and a parametros string, both taken from the
 * route, and returns whatever object the business layer produces.
 */
using Negocio.Base;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Entidades.Base;
using BridaRia.Helpers;

namespace BridaRia.Controllers
{
    public class GenericController : ApiController
    {

        [HttpGet]
        [Route("api/generic/query/{tipo}/{parametros}")]
        public object GetValues(int tipo, string parametros)
        {
            try
            {
                var genericData = new Negocio.Base.Generic();
                // Both route values are passed unchanged to GetQuery; the action returns object,
                // so any result shape is serialized as is.
                var data = genericData.GetQuery(tipo, parametros);
                if (data != null)
                    return data;
                else
                {
                    // Null maps to 404, and the catch filter below lets this response through
                    // instead of turning it into 500.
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
