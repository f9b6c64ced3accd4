/*
 * Lists MsGrupos entries from the business-layer MsGrupo. GetValues returns the groups from
 * lstGrupoLocal and GetMesas those from lstMesasDisponibles, both called with the fixed argument
 * "2". Each action returns its list directly and throws 404 "No existen registros" when the call
 * yields null. Any other exception becomes 500 with the Utils.getMessage text.
 */
using Entidades.Base;
using BridaRia.Helpers;
using Negocio.Base;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class MsGruposController : ApiController
    {
        /// <summary>
        /// This action has no Route attribute, so reaching it depends on a convention-based route
        /// matched by HTTP verb.
        /// </summary>
        [HttpGet()]
        // GET api/<controller>
        public List<Entidades.Base.MsGrupos> GetValues()
        {
            try
            {
                List<MsGrupos> lst;
                // The argument "2" is fixed in code, so the caller cannot choose another value.
                lst = new Negocio.Base.MsGrupo().lstGrupoLocal("2");
                if (lst != null)
                {
                    return lst;

                }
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
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }
        /// <summary>
        /// Served at api/msgrupos/filtrado/; an empty list still returns 200 with an empty array.
        /// </summary>
        [HttpGet()]
        [Route("api/msgrupos/filtrado/")]
        public List<Entidades.Base.MsGrupos> GetMesas()
        {
            try
            {
                List<MsGrupos> lst;
                lst = new Negocio.Base.MsGrupo().lstMesasDisponibles("2");
                if (lst != null)
                {
                    return lst;
                }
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
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }
     
    }
}
