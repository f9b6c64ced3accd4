/*
 * Takes a posted purchase, marks it active and saves it through the business-layer Compra. It then
 * answers 201 Created with the new IdCompra as the body and a Location link built from the
 * "DefaultApi" route. Failures are thrown as HttpResponseException: an invalid model gives 400, an
 * error while saving or building the link gives 500 with the Utils.getMessage text, and any other
 * exception gives 404.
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
    public class CompraController : ApiController
    {
        // POST api/<controller>
        [HttpPost()]
        public HttpResponseMessage Post(Entidades.Inventario.Compra objCompra)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    try
                    {
                        Negocio.Inventario.Compra objNegCompra = new Negocio.Inventario.Compra();

                        // The status is forced to Activo before Save, replacing whatever the
                        // client sent.
                        objCompra.StatusType = StatusType.Activo;
                        objNegCompra.Save(objCompra);
                        // IdCompra is read after Save, so the store must have filled it in for
                        // both the body and the Location link.
                        var response = Request.CreateResponse(HttpStatusCode.Created, objCompra.IdCompra.ToString());

                        response.Headers.Location = new Uri(Url.Link("DefaultApi", new { id = objCompra.IdCompra.ToString() }));
                        return response;
                    }
                    catch (Exception ex)
                    {
                        var resp = new HttpResponseMessage(HttpStatusCode.InternalServerError);
                        resp.Content = JsonContent.instance(Utils.getMessage(ex));
                        resp.ReasonPhrase = "Server Error";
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
