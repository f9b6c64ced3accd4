/*
 * Accepts a posted proforma, checks model binding, marks it as new and saves it through
 * Negocio.Inventario.Proformas, then answers 201 with the id and a Location link. Save failures
 * give 500, invalid models give 400, and any other exception becomes 404.
 */
using Entidades.Base;
using Entidades.Distribucion;
using Entidades.Inventario;
using BridaRia.Helpers;
using Negocio;
using Negocio.Base;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using ReportsTelerik.Distribucion;
using Newtonsoft.Json;

namespace BridaRia.Controllers
{
    /// <summary>
    /// No route attributes appear on this class or its action, so Post is reached through
    /// convention-based routing.
    /// </summary>
    public class ProformasController : ApiController
    {
        [HttpPost]
        public HttpResponseMessage Post(Proformas objProforma)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    try
                    {
                        Negocio.Inventario.Proformas objNegProforma = new Negocio.Inventario.Proformas();
                        objProforma.statusType = Entidades.StatusType.Nuevo;
                        objNegProforma.Save(objProforma);
                        var response = Request.CreateResponse(HttpStatusCode.Created, objProforma.IdProforma.ToString());
                        // The link is built from the route registered under the name DefaultApi,
                        // with the proforma id filled in. It is built after Save, so the id used
                        // is whatever Save left on the object.
                        response.Headers.Location = new Uri(Url.Link("DefaultApi", new { id = objProforma.IdProforma.ToString() }));
                        return response;
                    }
                    catch (Exception ex)
                    {
                        var serverError = new HttpResponseMessage(HttpStatusCode.InternalServerError);
                        // Unlike the order controller's save endpoints, a failure here, including
                        // one from building the link, is a 500 with the Utils.getMessage text in
                        // the body.
                        serverError.Content = JsonContent.instance(Utils.getMessage(ex));
                        serverError.ReasonPhrase = "Server Error";
                        throw new HttpResponseException(serverError);
                    }

                }
                else
                {
                    var notValid = new HttpResponseMessage(HttpStatusCode.BadRequest);
                    notValid.Content = JsonContent.instance(string.Format("Modelo no valido"));
                    notValid.ReasonPhrase = "Not Valid";
                    throw new HttpResponseException(notValid);
                }

            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // The filter keeps the 400 and 500 responses built above intact. Anything else
                // becomes a 404 with the exception message.
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = JsonContent.instance(ex.Message),
                    ReasonPhrase = "Not Found"
                });
            }
        }
    }
}
