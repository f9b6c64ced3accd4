/*
 * Offers a purchase save action with the same flow as the purchase controller, plus two login
 * actions backed by Negocio.Base.Usuario.Login. GetByUsuarioPassword returns the matching User or
 * a 404. PostLogin checks a posted user's credentials and, on success, answers 201 with an X-Token
 * header. That header holds Encoder.encode64 of a string made of a fixed prefix, the user id and
 * an expiry time taken from the SessionExpirationTime setting.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Web.Http;

using Entidades;
using Entidades.Base;
using Entidades.Inventario;
using BridaRia.Helpers;

namespace BridaRia.Controllers
{
    public class UsuarioController : ApiController
    {
        [HttpPost()]
        // POST api/<controller>
        public HttpResponseMessage Post(Entidades.Inventario.Compra objCompra)
        {
            try
            {
                if (ModelState.IsValid)
                {

                    try
                    {

                        Negocio.Inventario.Compra objNegCompra = new Negocio.Inventario.Compra();
                        objCompra.StatusType = StatusType.Activo;
                        objNegCompra.Save(objCompra);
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

        [HttpPost()]
        [Route("api/usuario/login/{usuario}")]
        public HttpResponseMessage GetByUsuarioPassword(string usuario, [FromBody] string password)
        {

            HttpResponseMessage rsp = null;
            try
            {

                User objUsuario;
                objUsuario = new Negocio.Base.Usuario().Login(usuario, password);
                // A failed login is returned as a 404 response, not thrown, so it never reaches
                // the catch below.
                if (objUsuario != null)
                {

                    rsp = Request.CreateResponse(HttpStatusCode.OK, objUsuario);

                }
                else
                {
                    rsp = new HttpResponseMessage(HttpStatusCode.NotFound);
                    rsp.Content = JsonContent.instance(string.Format("No existen registros"));
                    rsp.ReasonPhrase = "Not Found";
                }

                return rsp;
            }
            catch (Exception ex)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }
        }


      
        // POST api/<controller>
        [HttpPost()]
        [Route("api/login")]
        public HttpResponseMessage PostLogin([FromBody]Entidades.Seguridad.Usuario user)
        {
          
            if (ModelState.IsValid)
            {
                try
                {
                    // The checks short-circuit in order: a null user never reaches idUsuario, and
                    // an empty idUsuario never reaches Login. A non-null user with a null
                    // idUsuario throws, and the catch rethrows that exception.
                    if (user != null && user.idUsuario.Length > 0 && new Negocio.Base.Usuario().Login(user.idUsuario, user.password) != null)
                    {
                        // The setting is read as minutes. If it is missing or not numeric,
                        // double.Parse throws and the error propagates.
                        string txtTime = ConfigurationManager.AppSettings["SessionExpirationTime"];
                        var response = Request.CreateResponse(HttpStatusCode.Created, user.idUsuario);
                        // Example: with the setting at 30 and a login at 14:05:00, the encoded
                        // string ends with the user id, a dash and a yyyy/MM/dd HH:mm:ss stamp
                        // whose time part is 14:35:00.
                        response.Headers.Add("X-Token",Encoder.encode64("SYTATRA-1-" + user.idUsuario + "-" + DateTime.Now.AddMinutes(double.Parse(txtTime)).ToString("yyyy/MM/dd HH:mm:ss")));
                        return response;
                    }
                    else
                    {
                        // Wrong credentials and an empty user id both give a 404 with no body.
                        return new HttpResponseMessage(HttpStatusCode.NotFound);
                    }

                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }

    }
}
