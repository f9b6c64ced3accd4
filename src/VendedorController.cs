/*
 * Serves read-only Web API lookups of VendedorDistribucion records: by numeric id, by imei, by
 * sucursal, or the full list. Each action creates a new Vendedor business object and calls one
 * search method. It then maps the result to HTTP: non-null data is returned as 200, and null
 * becomes a 404 with a JSON message. Any other exception becomes a 500 whose body comes from
 * Utils.getMessage. The actions share no state, so they can be changed independently.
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
using Entidades.Distribucion;


namespace BridaRia.Controllers
{
    public class VendedorController : ApiController
    {
        [HttpGet]
        public VendedorDistribucion GetValue(int id)
        {
            try
            {
                Vendedor Vendedor_Negocio = new Vendedor();
                VendedorDistribucion entVendedor = Vendedor_Negocio.Search(id);
                // A null result becomes a 404, and the exception filter on the catch below lets
                // that exception pass through unchanged rather than being rewrapped as a 500.
                if (entVendedor != null)
                {
                    return entVendedor;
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
                // Failures from the business layer surface as a 500 carrying Utils.getMessage
                // text; the HttpResponseException thrown above is excluded by the filter.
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
        [Route("api/vendedor/distribucion/{imei}")]
        public VendedorDistribucion GetValueDistribucion(string imei)
        {
            try
            {
                Vendedor Vendedor_Negocio = new Vendedor();
                // The imei route segment goes to SearchByImei untouched; no format check happens
                // here, so the outcome depends only on what the search returns.
                VendedorDistribucion entVendedor = Vendedor_Negocio.SearchByImei(imei);
                if (entVendedor != null)
                {
                    return entVendedor;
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


        [HttpGet]
        [Route("api/vendedor/")]
        public List<VendedorDistribucion> GetVendedores()
        {
            try
            {
                Vendedor Vendedor_Negocio = new Vendedor();
                List<VendedorDistribucion> entLstVendedor = Vendedor_Negocio.ListVendedores();
                // Only null triggers the 404; an empty list is returned as a 200 with an empty
                // JSON array, so clients see two different shapes for no data.
                if (entLstVendedor != null)
                {
                    return entLstVendedor;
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
                // Same 500 mapping as the other actions; the filter must stay so the 404 thrown
                // inside the try is not turned into a server error.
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
        [Route("api/vendedor/sucursal/{sucursal}")]
        public List<VendedorDistribucion> GetValueSucursal(string sucursal)
        {
            try
            {
                Vendedor Vendedor_Negocio = new Vendedor();
                // sucursal arrives as a string from the URL and is passed straight to
                // SearchBySucursal; as with the full list, null gives 404 while an empty list
                // gives 200.
                List<VendedorDistribucion> entLstVendedor = Vendedor_Negocio.SearchBySucursal(sucursal);
                if (entLstVendedor != null)
                {
                    return entLstVendedor;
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
                // Any exception other than the 404 above is returned as a 500 with
                // Utils.getMessage text, matching the error shape of every other action in this
                // controller.
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    }
                );
            }
        }

    }
}
