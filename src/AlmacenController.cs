/*
 * Exposes one GET action that reads the warehouse records through
 * Negocio.Base.Almacen.GetAlmacenes and returns them as a list. A null result becomes a 404, and
 * any other failure becomes a 500 whose body comes from Utils.getMessage.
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

    public class AlmacenController : ApiController
    {
        [HttpGet]
        public List<Almacen> GetValues()
        {
            try
            {
                Negocio.Base.Almacen DatosAlmacen = new Negocio.Base.Almacen();
                List<Entidades.Base.Almacen> Almacen = DatosAlmacen.GetAlmacenes();

                // Only a null list counts as missing; an empty list is not null, so it goes back
                // to the client as an empty result with success status.
                if (Almacen != null)
                    return Almacen;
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
                // The filter on the catch lets the 404 HttpResponseException thrown above pass
                // through untouched, so only unexpected failures are rewrapped here as 500.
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
