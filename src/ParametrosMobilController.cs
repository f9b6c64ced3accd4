/*
 * Reads and updates one ParametroMobil record. GetValue looks it up with searchAllofDefault using
 * the id from the URL and answers 404 when nothing comes back. ActualizarParametroMobil checks
 * model binding, marks the posted entity for update and passes it to Save, then answers 201 with
 * the record's IdCodigo as the body and a Location link built from the DefaultApi route. Every
 * error leaves as an HttpResponseException with a JSON message, but the status code depends on
 * where the failure happens.
 */
using Entidades.Base;
using BridaRia.Helpers;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class ParametrosMobilController : ApiController
    {
        [HttpGet]
        public ParametroMobil GetValue(string id)
        {
            try
            {
                Negocio.Base.ParametroMobil ParametroMobilNoGetEnt = new Negocio.Base.ParametroMobil();
                // The id from the route goes to the lookup unchanged; a null result leads to the
                // 404 below, and lookup exceptions lead to a 500.
                ParametroMobil objParametroMobil = ParametroMobilNoGetEnt.searchAllofDefault(id);
                if (objParametroMobil != null)
                    return objParametroMobil;
                var message = string.Format("No existen registros");
                HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.NotFound);
                response.Content = JsonContent.instance(message);
                response.ReasonPhrase = "Not Found";
                throw new HttpResponseException(response);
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

        [HttpPost]
        public HttpResponseMessage ActualizarParametroMobil(ParametroMobil objParametroMobil)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    try
                    {
                        Negocio.Base.ParametroMobil ParametroMobilNoBuEnt = new Negocio.Base.ParametroMobil();

                        // Save receives only the entity, so the UPDATE marker set here is how this
                        // call states the operation; any statusType sent by the client is
                        // overwritten.
                        objParametroMobil.statusType = Entidades.StatusType.UPDATE;
                        ParametroMobilNoBuEnt.Save(objParametroMobil);

                        // IdCodigo is read after Save and its string form becomes the body; the
                        // status is 201 even though this is an update.
                        var response = Request.CreateResponse(HttpStatusCode.Created, objParametroMobil.IdCodigo.ToString());
                        response.Headers.Location = new Uri(Url.Link("DefaultApi", new
                        {
                            id = objParametroMobil.IdCodigo.ToString()
                        }));

                        return response;
                    }
                    catch (Exception ex)
                    {
                        // A failure in Save or while building the Location link becomes a 500 with
                        // the text from Utils.getMessage.
                        var message1 = Utils.getMessage(ex);
                        HttpResponseMessage response1 = new HttpResponseMessage(HttpStatusCode.InternalServerError);
                        response1.Content = JsonContent.instance(message1);
                        response1.ReasonPhrase = "Server Error";
                        throw new HttpResponseException(response1);
                    }
                }
                else
                {
                    // An invalid model gets a 400 with a fixed message and no per-field details.
                    var message = string.Format("Modelo no valido");
                    HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.BadRequest);
                    response.Content = JsonContent.instance(message);
                    response.ReasonPhrase = "Not Valid";
                    throw new HttpResponseException(response);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // Only exceptions other than HttpResponseException arrive here, and they come from
                // outside the inner try; they become a 404 carrying the raw ex.Message, not the
                // 500 used inside.
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = JsonContent.instance(ex.Message),
                    ReasonPhrase = "Not Found"
                });
            }
        }
    }
}
