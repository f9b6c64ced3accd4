/*
 * Returns every product photo from the business-layer FotoProducto as a list for Web API to
 * serialize. A null result becomes 404 "No existen registros", and any other exception becomes 500
 * with the Utils.getMessage text.
 */
using Entidades.Base;
using BridaRia.Helpers;
using Negocio.Base;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;


namespace BridaRia.Controllers
{
    public class FotoProductoController: ApiController
    {
        // GET: FotoProducto
        [HttpGet()]
        [Route("api/FotoProducto/list/")]
        public List<Entidades.Base.FotoProducto> getValues()
        {
            try
            {
                Negocio.Base.FotoProducto fotoProducto = new Negocio.Base.FotoProducto();
                List<Entidades.Base.FotoProducto> lst = fotoProducto.ListAll();
                // Only null counts as missing, so an empty list is returned as a normal 200 with
                // an empty array.
                if (lst != null)
                {
                    return lst;

                }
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
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });
            }


        }

    }
}
