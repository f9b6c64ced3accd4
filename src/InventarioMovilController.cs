/*
 * Receives a mobile inventory record, sets it active and saves it through the business-layer
 * InventarioMovil. It then replies 201 Created with IdRegistro as the body and a Location link
 * from the "DefaultApi" route. An invalid model and a save error both answer 400, and other
 * exceptions escaping the outer block become 404.
 */
using Entidades;
using Entidades.Inventario;
using BridaRia.Helpers;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class InventarioMovilController : ApiController
    {
        [HttpPost()]
        // POST api/<controller>
        public HttpResponseMessage Post(Entidades.Inventario.InventarioMovil objInventario)
        {
            try
            {
                if (ModelState.IsValid)
                {

                    try
                    {
                        Negocio.Inventario.InventarioMovil objNegInventario = new Negocio.Inventario.InventarioMovil();

                        // The status is set to Activo on the server, replacing any value from the
                        // client.
                        objInventario.statusType = StatusType.Activo;

                        objNegInventario.Save(objInventario);
                        // IdRegistro is read after Save, so the store must have assigned it.
                        var response = Request.CreateResponse(HttpStatusCode.Created, objInventario.IdRegistro.ToString());

                        response.Headers.Location = new Uri(Url.Link("DefaultApi", new { id = objInventario.IdRegistro.ToString() }));
                        return response;
                    }
                    catch (Exception ex)
                    {
                        // Unlike the purchase endpoint, a save failure is reported as 400, and the
                        // body carries ex.ToString(), which includes the exception type and stack
                        // trace.
                        var resp = new HttpResponseMessage(HttpStatusCode.BadRequest);
                        resp.Content = JsonContent.instance(ex.ToString());
                        resp.ReasonPhrase = "Not Valid";
                        throw new HttpResponseException(resp);
                    }


                }
                else
                {
                    var resp = new HttpResponseMessage(HttpStatusCode.BadRequest);
                    resp.Content = JsonContent.instance(string.Format("Modelo no valido"));
                    resp.ReasonPhrase = "Not Valid";
                    throw new HttpResponseException(resp);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = JsonContent.instance(ex.Message),
                    ReasonPhrase = "Not Found"
                });
            }


        }
    }
}
