/*
 * Returns the GrupoLocal list at api/grupolocal/, always asking
 * Negocio.Base.GrupoLocal.lstGrupoLocal with the fixed argument "1". A null result maps to 404 and
 * other exceptions map to 500.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Entidades.Base;
using BridaRia.Helpers;

namespace BridaRia.Controllers
{
    public class GroupLocalController : ApiController
    {
        // GET api/<controller>
        [HttpGet]
        [Route("api/grupolocal/")]
        public List<GrupoLocal> GetValues()
        {
            try
            {
                // The argument is a constant, so the caller cannot choose which set comes back; an
                // empty list still returns 200.
                List<GrupoLocal> objLstGrupo = new Negocio.Base.GrupoLocal().lstGrupoLocal("1");
                if (objLstGrupo != null)
                    return objLstGrupo;
                var message = string.Format("No existen registros");
                HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.NotFound);
                response.Content = JsonContent.instance(message);
                response.ReasonPhrase = "Not Found";
                throw new HttpResponseException(response);
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // HttpResponseException is excluded by the filter, so the 404 above keeps its
                // status instead of becoming this 500.
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }

    }
}
