/*
 * Returns the full list of TiempoLocal records from the business layer, with no filters. A null
 * result becomes a 404 with a JSON message, and any other exception becomes a 500 built from
 * Utils.getMessage.
 */
using Entidades.Base;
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
    /// <summary>
    /// There is no Route attribute, so the GET action is reached through convention-based routing.
    /// </summary>
    public class TiempoLocalController : ApiController
    {
        //Listado de descripciones TIEMPO LOCAL
        [HttpGet]
        public List<TiempoLocal> GetValues()
        {
            Negocio.Base.TiempoLocal objConn;
            List<TiempoLocal> objTiempos;
            try
            {
                objConn = new Negocio.Base.TiempoLocal();
                objTiempos = objConn.GetTiemposLocal();
                // Only null gives a 404; an empty list is returned as a normal 200.
                if (objTiempos != null)
                    return objTiempos;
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
                // The filter keeps the 404 above from being wrapped again here.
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
