/*
 * Serves every Cuentas record over HTTP GET, fetched through a new Negocio.Base.Cuentas instance
 * on each request. A null result becomes a 404 with a JSON message, and any other failure becomes
 * a 500 carrying the text from Utils.getMessage.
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
    public class CuentasController : ApiController
    {
        // GET api/<controller>
        [HttpGet]
        public List<Cuentas> GetValues()
        {
            try
            {
                Negocio.Base.Cuentas CuentasNoGe = new Negocio.Base.Cuentas();
                List<Cuentas> objLstCuentas = CuentasNoGe.GetCuentas();
                // Only null counts as missing; an empty list is returned as is, giving a 200 with
                // an empty array.
                if (objLstCuentas != null)
                    return objLstCuentas;
                var message = string.Format("No existen registros");
                HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.NotFound);
                response.Content = JsonContent.instance(message);
                response.ReasonPhrase = "Not Found";
                throw new HttpResponseException(response);
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // The catch filter lets the 404 thrown above pass through unchanged; without it
                // that response would be wrapped again as a 500.
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }
    }
}
