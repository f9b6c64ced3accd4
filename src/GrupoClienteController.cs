/*
 * Serves GET api/grupocliente/list/ with the GrupoCliente list returned by the business layer's
 * GetGrupos.
 */
using BridaRia.Helpers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;


namespace BridaRia.Controllers
{
    public class GrupoClienteController : ApiController
    {

        [HttpGet]
        [Route("api/grupocliente/list/")]
        public List<Entidades.Base.GrupoCliente> GetValues()
        {
            try
            {
                List<Entidades.Base.GrupoCliente> _grupos = new Negocio.Base.GrupoCliente().GetGrupos();
                // Only null is treated as missing; an empty list is returned with 200.
                if (_grupos != null)
                    return _grupos;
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
                // Exceptions other than the 404 thrown above, which the catch filter lets pass,
                // become 500 with the text from Utils.getMessage.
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
