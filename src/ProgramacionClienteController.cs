/*
 * Serves GET api/programacioncliente/list/ with the ProgramacionCliente list from the business
 * layer's GetDiaMesClientes, passed through without filtering.
 */
using BridaRia.Helpers;
using Negocio.Distribucion;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class ProgramacionClienteController : ApiController
    {

        [HttpGet]
        [Route("api/programacioncliente/list/")]
        public List<Entidades.Distribucion.ProgramacionCliente> GetValues()
        {
            try
            {
                // The bare name ProgramacionCliente resolves to the Negocio.Distribucion class
                // through the using directive; the result holds Entidades.Distribucion values.
                List<Entidades.Distribucion.ProgramacionCliente> _list =
                    new ProgramacionCliente().GetDiaMesClientes();
                // Only null counts as missing and gives 404; an empty list is returned with 200.
                if (_list != null)
                    return _list;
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
