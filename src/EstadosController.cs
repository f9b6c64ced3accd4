/*
 * Returns every Estados record from the business layer for a parameterless GET, with no filtering.
 */
using Entidades.Base;
using BridaRia.Helpers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class EstadosController : ApiController
    {

        [HttpGet]
        public List<Estados> GetValues()
        {
            try
            {
                Negocio.Base.Estados _estados = new Negocio.Base.Estados();
                List<Estados> _list = _estados.GetEstados();
                // Only null counts as missing and gives 404 "No existen registros"; an empty list
                // is returned with 200.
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
                // The catch filter lets the 404 above leave unchanged instead of rewrapping it;
                // every other exception becomes 500 with the Utils.getMessage text.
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
