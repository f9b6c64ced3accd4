/*
 * Exposes Web API endpoints for local products: listing them, looking up one product by a code
 * taken from the URL, and syncing a posted local product. Each action creates a new business-layer
 * object per request, hands the work to it, and maps the outcome to HTTP. A returned entity
 * becomes a 200 response, a null result becomes a 404 with a JSON message, and unexpected
 * exceptions become an error response built through JsonContent.instance. No state is shared
 * between actions or requests.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

using Entidades.Base;
using Negocio.Base;
using BridaRia.Helpers;
using Newtonsoft.Json;

namespace BridaRia.Controllers
{
    public class ProductLocalController : ApiController
    {
        [HttpGet] 
        [Route("api/productLocal/")] 
        public List<Entidades.Base.ProductLocal> GetValues()
        {
            try
            {
                Negocio.Base.ProductLocal product_Negocio = new Negocio.Base.ProductLocal();
                // Always passes the fixed argument "1"; which rows come back for that value is
                // decided by the business layer.
                List<Entidades.Base.ProductLocal> lstProducts = product_Negocio.lstProducts("1");

                // Only null counts as no data; an empty list is not null and is returned as a 200
                // with an empty JSON array.
                if (lstProducts != null)
                {
                    return lstProducts;
                }
                else
                {
                    var message = new HttpResponseMessage(HttpStatusCode.NotFound);
                    message.Content = JsonContent.instance(string.Format("No existen registros"));
                    message.ReasonPhrase = "Not Found";
                    // This 404 is thrown inside the try, but the catch filter below excludes
                    // HttpResponseException, so it reaches the client unchanged instead of being
                    // rewrapped as a 500.
                    throw new HttpResponseException(message);
                }

            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // Any other failure, from building the business object or from the query, is
                // reported as a 500 whose body is the text from Utils.getMessage.
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    }
                );
            }
        }




        [HttpGet]
        [Route("api/product/code/{condition}")]
        public Entidades.Base.Product GetValue(string condition)
        {
            try
            {
                Negocio.Base.Product Product_Negocio = new Negocio.Base.Product();
                // The route segment is passed to SearchById as it stands, with no trimming or
                // validation here; a null result yields the same 404 as the list endpoint.
                Entidades.Base.Product entProduct = Product_Negocio.SearchById(condition);
                if (entProduct != null)
                {
                    return entProduct;
                }
                else
                {
                    var message = new HttpResponseMessage(HttpStatusCode.NotFound);
                    message.Content = JsonContent.instance(string.Format("No existen registros"));
                    message.ReasonPhrase = "Not Found";
                    throw new HttpResponseException(message);
                }

            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    }
                );
            }
        }

        [HttpPost]
        [Route("api/productLocal/sync")]
        public HttpResponseMessage Sync(Entidades.Base.ProductLocal objProductLocal)
        {
            try
            {
                // ModelState reflects binding and validation of the posted body, so an invalid
                // model is rejected with 400 before the business layer is touched.
                if (ModelState.IsValid) 
                {
                    try
                    {
                        Negocio.Base.ProductLocal product_Negocio = new Negocio.Base.ProductLocal();

                        // The status is set to Activo on the incoming object before syncing,
                        // overriding whatever value the client sent.
                        objProductLocal.statusType = Entidades.StatusType.Activo;
                        product_Negocio.Sync(objProductLocal);
                        return Request.CreateResponse(HttpStatusCode.OK, "OK");
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the status assignment or from Sync ends here and
                        // becomes a 500 carrying the Utils.getMessage text.
                        var message1 = new HttpResponseMessage(HttpStatusCode.InternalServerError);
                        message1.Content = JsonContent.instance(Utils.getMessage(ex));
                        message1.ReasonPhrase = "Server Error";
                        throw new HttpResponseException(message1);
                    }
                }
                else
                {
                    var message = new HttpResponseMessage(HttpStatusCode.BadRequest);
                    message.Content = JsonContent.instance(string.Format("Modelo no valido"));
                    message.ReasonPhrase = "Not Valid";
                    throw new HttpResponseException(message);
                }
                
            }
            catch (HttpResponseException)
            {
                // Rethrowing keeps the 400 and 500 responses built above; without this clause the
                // general catch below would replace them with a 404.
                throw;
            }
            catch (Exception ex)
            {
                // Reached only by other exceptions raised outside the inner try; these are sent as
                // a 404 whose body is the raw exception message.
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.NotFound)
                    {
                        Content = JsonContent.instance(ex.Message),
                        ReasonPhrase = "Not Found"
                    }
                );
            }
        }

    }
}
