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
                List<Product> objLstPrducts = new List<Product>();
                objLstPrducts = ProductNoGetEnt.listAll();
                if (objLstPrducts != null)
                    return objLstPrducts;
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
                ParametroMobil objParMobil = new Negocio.Base.ParametroMobil().searchByIdVendedor(IdVendedor);
                Negocio.Base.Product ProductNoGetEnt = new Negocio.Base.Product();
                List<Product> objLstPrducts = new List<Product>();
                List<Product> objLstPrducts2 = new List<Product>();


                objLstPrducts = ProductNoGetEnt.listByAlmacen(objParMobil.IdAlmacenP);
                objLstPrducts2 = ProductNoGetEnt.listByAlmacen(objParMobil.IdAlmacenV);

                if (objLstPrducts == null) objLstPrducts = objLstPrducts2; else if (objLstPrducts2 != null) objLstPrducts.AddRange(objLstPrducts2);
                

                if (objLstPrducts != null)

                    objR = Request.CreateResponse(HttpStatusCode.OK, objLstPrducts);
                else
                    objR = Request.CreateResponse(HttpStatusCode.NotFound, "Productos No Encontrados.!");

                return objR;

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


        [HttpGet]
        [Route("api/product/list/almacen/{imei}")]
        public List<Product> GetListByAlmacenPrincipal(string imei)
        {
            try
            {

                Negocio.Base.Product ProductNoGetEnt = new Negocio.Base.Product();
                ParametroMobil objParMobil = new Negocio.Base.ParametroMobil().searchAllofDefault(imei);
                List<Product> objLstPrducts = new List<Product>();

                objLstPrducts = ProductNoGetEnt.listByAlmacen(objParMobil.IdAlmacenP);

                if (objLstPrducts != null)
                    return objLstPrducts;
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
                Product objProduct = new Product();
                objProduct = ProductNoGetEnt.SearchById(condition);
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
