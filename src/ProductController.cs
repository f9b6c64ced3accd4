/*
 * Exposes product lookups for clients. Lists can be fetched in full, by the two warehouses set in
 * a seller's ParametroMobil, or by the main warehouse of the parameters found for an IMEI, and a
 * single product can be fetched by id. Each request creates its own Negocio.Base objects, and
 * parameter records are read first to get the IdAlmacenP and IdAlmacenV values that drive
 * listByAlmacen. Missing data gives 404, and failures give 500 with the text from
 * Utils.getMessage.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Entidades.Base;
using BridaRia.Helpers;

namespace BridaRia.Controllers
{
    public class ProductController : ApiController
    {
        // GET api/<controller>
        [HttpGet]
        [Route("api/product/list")]
        public List<Product> GetValues()
        {
            try
            {
                Negocio.Base.Product ProductNoGetEnt = new Negocio.Base.Product();
                List<Product> objLstProducts = ProductNoGetEnt.listAll();
                // Only a null list counts as missing; an empty list is returned with 200.
                if (objLstProducts != null)
                    return objLstProducts;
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

        [HttpGet]
        [Route("api/product/list/{IdVendedor}")]
        public HttpResponseMessage GetProductosList(string IdVendedor)
        {
            HttpResponseMessage objR = null;

            try
            {
                // If no parameters are found for the seller, the next lines throw
                // NullReferenceException and the catch below answers 500.
                ParametroMobil objParMobil = new Negocio.Base.ParametroMobil().searchByIdVendedor(IdVendedor);
                Negocio.Base.Product ProductNoGetEnt = new Negocio.Base.Product();
                // Products are read from IdAlmacenP and IdAlmacenV, in that order, and the results
                // are then combined into one list.
                List<Product> objLstProducts = ProductNoGetEnt.listByAlmacen(objParMobil.IdAlmacenP);
                List<Product> objLstProducts2 = ProductNoGetEnt.listByAlmacen(objParMobil.IdAlmacenV);

                // Merges the two lists without removing duplicates. Four products in IdAlmacenP
                // plus three in IdAlmacenV give seven entries, and a product stocked in both
                // appears twice. If only the second list is non-null it is used alone, and if both
                // are null the result stays null.
                if (objLstProducts == null) objLstProducts = objLstProducts2; else if (objLstProducts2 != null) objLstProducts.AddRange(objLstProducts2);
                

                // This endpoint builds the response itself with Request.CreateResponse, so the 404
                // carries a plain string instead of going through JsonContent.
                if (objLstProducts != null)

                    objR = Request.CreateResponse(HttpStatusCode.OK, objLstProducts);
                else
                    objR = Request.CreateResponse(HttpStatusCode.NotFound, "Productos No Encontrados.!");

                return objR;

            }
            catch (Exception ex)
            {

                // This catch has no filter, but nothing in the try throws HttpResponseException,
                // so every failure becomes a 500 here.
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                });

            }


        }


        [HttpGet]
        [Route("api/product/list/almacen/{imei}")]
        public List<Product> GetListByAlmacenPrincipal(string imei)
        {
            try
            {

                Negocio.Base.Product ProductNoGetEnt = new Negocio.Base.Product();
                // The route segment is passed to searchAllofDefault unchanged; a null result makes
                // the next line throw, which ends as a 500.
                ParametroMobil objParMobil = new Negocio.Base.ParametroMobil().searchAllofDefault(imei);
                // Only the main warehouse IdAlmacenP is listed here, unlike the combined listing
                // by seller.
                List<Product> objLstProducts = ProductNoGetEnt.listByAlmacen(objParMobil.IdAlmacenP);

                if (objLstProducts != null)
                    return objLstProducts;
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



        [HttpGet]
        [Route("api/product/byId/{condition}")]
        public Product SearchById(string condition)
        {
            try
            {
                Negocio.Base.Product ProductNoGetEnt = new Negocio.Base.Product();
                // The condition string from the route is passed to SearchById unchanged; a null
                // result gives 404 and a failed lookup gives 500.
                Product objProduct = ProductNoGetEnt.SearchById(condition);
                if (objProduct != null)
                    return objProduct;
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
    }
}
