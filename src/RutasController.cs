/*
 * Serves GET api/rutas/list/ with the Ruta list returned by Negocio.Distribucion.Rutas.GetRutas.
 */
using BridaRia.Helpers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class RutasController : ApiController
    {

        [HttpGet]
        [Route("api/rutas/list/")]
        public List<Entidades.Distribucion.Ruta> GetValues()
        {
            try
            {
                List<Entidades.Distribucion.Ruta> _lista = new Negocio.Distribucion.Rutas().GetRutas();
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
