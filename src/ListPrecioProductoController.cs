/*
 * Serves product price lists and a single-product lookup. GetValues returns all price lists.
 * GetListasPorAlmacen finds the default mobile parameters for an IMEI and merges the price lists
 * of that record's IdAlmacenP and IdAlmacenV warehouses. GetValue fetches one product by id. Each
 * action maps a null result to 404 and an unexpected exception to 500 with the Utils.getMessage
 * text.
 */
using Entidades.Base;
using BridaRia.Helpers;
using Negocio.Base;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

using System.Web.Http;

namespace BridaRia.Controllers
{
    public class ListPrecioProductoController : ApiController
    { // GET api/<controller>

        [HttpGet()]
        public List<Entidades.Base.ListaPrecioProducto> GetValues()
        {
            try
            {
                Negocio.Base.ListaPrecioProducto Listares = new Negocio.Base.ListaPrecioProducto();
                List<Entidades.Base.ListaPrecioProducto> lst = Listares.ListAll();
                // An empty list is not treated as missing; only null gives 404.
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

        /// <summary>
        /// This action returns its 404 as a normal response instead of throwing it. Its catch has
        /// no filter, so every exception, including one raised when parametro is null, ends as 500.
        /// </summary>
        [HttpGet()]
        [Route("api/listaprecioproducto/{imei}")]
        public HttpResponseMessage GetListasPorAlmacen(string imei)
        {
            HttpResponseMessage rsp = null;
            try
            {
                Entidades.Base.ParametroMobil parametro = new Negocio.Base.ParametroMobil().searchAllofDefault(imei);
                Negocio.Base.ListaPrecioProducto Listares = new Negocio.Base.ListaPrecioProducto();
                List<Entidades.Base.ListaPrecioProducto> lstP;
                List<Entidades.Base.ListaPrecioProducto> lstG;
                // When both warehouse ids are equal, only one query is made, so the same lists are
                // not added twice.
                if (parametro.IdAlmacenP == parametro.IdAlmacenV)
                {
                    lstP = Listares.listAllByIdAlmacen(parametro.IdAlmacenP);
                }
                else
                {

                    // Example: IdAlmacenP yields 2 lists and IdAlmacenV yields 4, so the reply
                    // holds 6, with warehouse P's lists first. If P yields null, the V list is
                    // used alone; if V yields null, P's list is returned unchanged.
                    lstP = Listares.listAllByIdAlmacen(parametro.IdAlmacenP);
                    lstG = Listares.listAllByIdAlmacen(parametro.IdAlmacenV);
                    if (lstG!=null)
                    {
                        if (lstP == null) lstP = lstG; else lstP.AddRange(lstG);
                    }

                }

                // lstP is null only when every queried warehouse returned null, which gives 404
                // "Lista de Precio no Encontrados.!".
                if (lstP != null)
                {
                    rsp = Request.CreateResponse(HttpStatusCode.OK, lstP);

                }
                else
                {
                    rsp = Request.CreateResponse(HttpStatusCode.NotFound, "Lista de Precio no Encontrados.!");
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

        /// <summary>
        /// This attribute route sits outside the api/listaprecioproducto prefix, and the id is
        /// passed as a string to Product.SearchById.
        /// </summary>
        [HttpGet()]
        [Route("api/productByIdproducto/{id}")]
        public Entidades.Base.Product GetValue(string id)
        {
            try
            {
                Negocio.Base.Product product = new Negocio.Base.Product();
                Entidades.Base.Product res = product.SearchById(id);
                if (res != null)
                {
                    return res;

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
