/*
 * Serves GET api/origen/list/ with the Origen list returned by
 * Negocio.Distribucion.Origen.GetOrigen.
 */
using BridaRia.Helpers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class OrigenController : ApiController
    {

        [HttpGet]
        [Route("api/origen/list/")]
        public List<Entidades.Distribucion.Origen> GetValues()
        {
            try
            {
                List<Entidades.Distribucion.Origen> _lista = new Negocio.Distribucion.Origen().GetOrigen();
                // Only null counts as missing and gives 404; an empty list is returned with 200.
                if (_lista != null)
                    return _lista;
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
                // The catch filter lets the 404 above pass; every other exception becomes 500 with
                // the Utils.getMessage text.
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
