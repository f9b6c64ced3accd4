/*
 * Resolves a device IMEI to a user through its ParametroMobil record and returns that user's
 * NotificacionLocal entries, optionally filtered by tipo, and also saves an updated notification.
 * The reads turn a null result into a 404 and other exceptions into a 500. The update answers 202
 * with the saved id or 400 for an invalid model, and it uses nested handlers so each failure keeps
 * its intended status.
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
    public class NotificacionLocalController : ApiController
    {
        //Obtener notificaciones activas desde la fecha del ParametroMobil de un usuario especifico
        [HttpGet]
        [Route("api/notificacionlocal/getbyUsuario/{imei}/{tipo}")]
        public List<NotificacionLocal> GetValues(string imei, string tipo)
        {
            ParametroMobil objDatos;
            Negocio.Base.NotificacionLocal objConn;
            List<NotificacionLocal> objNotificacion;
            try
            {
                // The IMEI is first resolved to mobile parameters. When none exist, the
                // notification query is skipped and the result stays null, which becomes the 404
                // below.
                objDatos = new Negocio.Base.ParametroMobil().searchAllofDefault(imei);
                objConn = new Negocio.Base.NotificacionLocal();
                // This overload narrows the user's notifications by tipo; the two GET routes share
                // a prefix and differ only in segment count.
                objNotificacion = objDatos == null ? null : objConn.GetNotificacionesByUsuario(objDatos.IdUsuario, tipo);

                if (objNotificacion != null)
                    return objNotificacion;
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
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    });
            }
        }

        //Obtener notificaciones activas desde la fecha del ParametroMobil de un usuario especifico
        [HttpGet]
        [Route("api/notificacionlocal/getbyUsuario/{imei}")]
        public List<NotificacionLocal> GetNotificacionesUsuario(string imei)
        {
            ParametroMobil objDatos;
            Negocio.Base.NotificacionLocal objConn;
            List<NotificacionLocal> objNotificacion;
            try
            {
                // This is the same IMEI lookup as above but without a tipo filter.
                objDatos = new Negocio.Base.ParametroMobil().searchAllofDefault(imei);
                objConn = new Negocio.Base.NotificacionLocal();
                objNotificacion = objDatos == null ? null : objConn.GetNotificacionesByUsuario(objDatos.IdUsuario);

                if (objNotificacion != null)
                    return objNotificacion;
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
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    });
            }
        }

        /// <summary>
        /// There is no Route attribute, so this PUT is reached through convention-based routing.
        /// </summary>
        [HttpPut]
        public HttpResponseMessage PutValue(long id, NotificacionLocal objNotificacion)
        {
            try
            {
                // Model binding errors are checked before any save; an invalid body goes to the
                // 400 branch without touching the business layer.
                if (ModelState.IsValid)
                {
                    try
                    {
                        Negocio.Base.NotificacionLocal objConn = new Negocio.Base.NotificacionLocal();
                        //enviar parametro base = 2
                        objNotificacion.statusType = Entidades.StatusType.Modificado;
                        objConn.Save(objNotificacion);
                        // Returns 202 Accepted with the id as a string body; for example, an
                        // IdNotificacionLocal of 15 becomes "15".
                        var response = Request.CreateResponse<string>(HttpStatusCode.Accepted, objNotificacion.IdNotificacionLocal.ToString());
                        // The Location value is resolved relative to the request URI, so the path
                        // it produces depends on the URL the PUT was sent to.
                        response.Headers.Location = new Uri(Request.RequestUri, string.Format("notificacionlocal/{0}", objNotificacion.IdNotificacionLocal.ToString()));
                        return response;
                    }
                    catch (Exception ex)
                    {
                        // Save failures are turned into a 500 inside this inner handler, and the
                        // outer filter then lets that HttpResponseException pass unchanged.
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
                // Only exceptions raised outside the inner try that are not already
                // HttpResponseException reach this handler. They are reported as a 404 with the
                // raw exception message rather than Utils.getMessage.
                throw new HttpResponseException(
                                    new HttpResponseMessage(HttpStatusCode.NotFound)
                                    {
                                        Content = JsonContent.instance(ex.Message),
                                        ReasonPhrase = "Not Found"
                                    });
            }
        }
    }
}
