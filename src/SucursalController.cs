/*
 * Returns all branch records from Negocio.Base.Sucursal.GetSucursales through one GET action,
 * reporting a null list as 404 and any other exception as 500 with a message built by
 * Utils.getMessage.
 */
namespace BridaRia.Controllers
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Collections.Generic;
    using Entidades.Base;
    using BridaRia.Helpers;

    public class SucursalController : ApiController
    {
        [HttpGet]
        public List<Sucursal> GetValues()
        {
            try
            {
                Negocio.Base.Sucursal DatosSucursal = new Negocio.Base.Sucursal();
                List<Entidades.Base.Sucursal> Sucursal = DatosSucursal.GetSucursales();

                // An empty list is not null, so it is returned with success status rather than
                // 404.
                if (Sucursal != null)
                    return Sucursal;
                else
                {
                    var response = new HttpResponseMessage(HttpStatusCode.NotFound)
                    {
                        Content = JsonContent.instance(string.Format("No existen registros")),
                        ReasonPhrase = "Not Found"
                    };

                    throw new HttpResponseException(response);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // The catch filter skips HttpResponseException, so the 404 above reaches the
                // client as is, while other errors are rewrapped here.
                throw new HttpResponseException(
                    new HttpResponseMessage(System.Net.HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    }
                );
            }
        }
    }
}
