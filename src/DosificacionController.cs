/*
 * Exposes two endpoints over Dossage records. The GET resolves a mobile parameter set by id and
 * returns the linked Dossage only while it is enabled and not past its FechaLimite. The PUT hands
 * a bound Dossage to the business layer for update. Each request creates its own Negocio.Base
 * objects, so no state is shared between calls, and failures leave as HttpResponseException with a
 * body built by JsonContent.instance.
 */
using Entidades.Base;
using BridaRia.Helpers;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class DosificacionController : ApiController
    {

        [HttpGet]
        public HttpResponseMessage GetValue(string id)
        {
            HttpResponseMessage response = null;
            try
            {
                Negocio.Base.Dossage _negocio = new Negocio.Base.Dossage();
                ParametroMobil _param = new Negocio.Base.ParametroMobil().searchAllofDefault(id);
                // Both conditions must hold: a positive IdDosificacion and Estado exactly 1. For
                // example, Estado 0 or IdDosificacion 0 yields the 404 "Parametros" message
                // without the dosage lookup running.
                if (_param.IdDosificacion > 0 & _param.Estado == 1)
                {
                    Dossage _data = _negocio.GetByIdDosificacion(_param.IdDosificacion);
                    if (_data != null)
                    {
                        // The comparison is inclusive and uses server local time, so a Dossage
                        // whose FechaLimite equals the current instant is still returned with 200.
                        if (DateTime.Now <= _data.FechaLimite)
                            response = Request.CreateResponse(HttpStatusCode.OK, _data);
                        else
                            response = Request.CreateResponse(HttpStatusCode.NotFound, "DOSIFICACION vencida.!");
                    }
                    else response = Request.CreateResponse(HttpStatusCode.NotFound, "DOSIFICACION No Encontrado.!");
                }
                else response = Request.CreateResponse(HttpStatusCode.NotFound, "Parametros de DOSIFICACION INCORRECTOS.!");

                return response;
            }
            catch (Exception ex)
            {
                var resp = new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                };
                throw new HttpResponseException(resp);
            }
        }

        [HttpPut]
        [Route("api/dosificacion/actualizar/{id}")]
        public HttpResponseMessage PutActualizar(long id, Dossage objDosificacion)
        {
            try
            {
                // Its 400 is thrown inside the outer try but passes through, because the outer
                // filter excludes HttpResponseException.
                if (!ModelState.IsValid)
                {
                    var response2 = new HttpResponseMessage(HttpStatusCode.BadRequest)
                    {
                        Content = JsonContent.instance(String.Format("Modelo no valido")),
                        ReasonPhrase = "Not Valid"
                    };
                    throw new HttpResponseException(response2);
                }
                Negocio.Base.Dossage _negocio = new Negocio.Base.Dossage();
                try
                {
                    _negocio.UpdateDosificacion(objDosificacion);
                    // The 202 body is only IdDosificacion as text, read from the sent object
                    // rather than from the id route value.
                    return Request.CreateResponse(HttpStatusCode.Accepted, objDosificacion.IdDosificacion.ToString());
                }
                catch (Exception ex)
                {
                    // Errors from the update become 400, with the full exception text appended
                    // after the message.
                    var resp = new HttpResponseMessage(HttpStatusCode.BadRequest)
                    {
                        Content = JsonContent.instance(String.Format("Modelo no valido") + ex.ToString()),
                        ReasonPhrase = "Not Valid"
                    };
                    throw new HttpResponseException(resp);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // Only exceptions raised outside the inner try, such as constructing the business
                // object, reach here; they become 404 with ex.Message.
                var response = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = JsonContent.instance(ex.Message),
                    ReasonPhrase = "Not Found"
                };
                throw new HttpResponseException(response);
            }
        }
    }
}
