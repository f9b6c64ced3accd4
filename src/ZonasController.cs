/*
 * Returns all zones from the business-layer Zonas.GetZonas as a list. A null result becomes 404
 * "No existen registros", and any other exception becomes 500 with the Utils.getMessage text.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Negocio.Base;
using BridaRia.Helpers;
using Entidades.Base;
namespace BridaRia.Controllers
{
    public class ZonasController : ApiController
    {

        /// <summary>
        /// Attribute-routed at api/zonas/list; an empty list is still a 200 reply with an empty
        /// array.
        /// </summary>
        [HttpGet()]
        [Route("api/zonas/list")]

        // GET api/<controller>
        public List<Entidades.Base.Zonas> GetZonas()
        {
            try
            {
                Negocio.Base.Zonas objNegZonas = new Negocio.Base.Zonas();
                List<Entidades.Base.Zonas> lst = objNegZonas.GetZonas();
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
