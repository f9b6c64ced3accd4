/*
 * Serves client data over HTTP. GET actions read clients or suppliers through
 * Negocio.Base.Clientes and Negocio.Base.ClientesResumido, and POST and PUT actions insert or
 * update summary client records. Each action creates a new business object per request, so the
 * actions share no state. The read actions share one error shape: a null result becomes a 404 and
 * other exceptions become a 500. The write actions answer 201 with a short code string and a
 * Location header, reject an invalid model with 400, and map other unexpected failures to 404.
 */
namespace BridaRia.Controllers
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Collections.Generic;
    using BridaRia.Helpers;
    using Entidades.Base;
    using Entidades.Distribucion;
    using Newtonsoft.Json;

    public class ClientesController : ApiController
    {
        /// <summary>
        /// Looks up one client by the string key and returns the whole record; a null lookup result
        /// is reported as 404.
        /// </summary>
        [HttpGet]
        public Clientes GetById(string id)
        {
            try
            {
                Negocio.Base.Clientes clt = new Negocio.Base.Clientes();
                Entidades.Base.Clientes cltes = clt.Search(id);

                if (cltes != null)
                    return cltes;
                else
                {
                    // The 404 body is built through the same JsonContent.instance helper that
                    // every error path in this controller uses.
                    var response = new HttpResponseMessage(HttpStatusCode.NotFound)
                    {
                        Content = JsonContent.instance(string.Format("No existen registros")),
                        ReasonPhrase = "Not Found"
                    };

                    // This is thrown as HttpResponseException so the catch filter below skips it,
                    // and the client sees this 404 rather than a 500.
                    throw new HttpResponseException(response);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // Any other exception, including one raised inside Search, ends here and is sent
                // as 500 with the text Utils.getMessage builds from it.
                throw new HttpResponseException(
                    new HttpResponseMessage(System.Net.HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    }
                );
            }
        }

        /// <summary>
        /// Returns the full client list from listAll on a fixed route under distribucion; an empty
        /// list is returned as is, since only null triggers the 404.
        /// </summary>
        [HttpGet]
        [Route("api/clientes/distribucion/list/")]
        public List<Clientes> GetClientesDistribucion()
        {
            try
            {
                Negocio.Base.Clientes clt = new Negocio.Base.Clientes();
                List<Entidades.Base.Clientes> clientes = clt.listAll();

                if (clientes != null)
                    return clientes;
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
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    }
                );
            }
        }

        /// <summary>
        /// Passes all seven route segments to listClientesMegaTracking as raw strings. The dates
        /// and filters are not parsed or checked here, so their format is whatever the business
        /// layer accepts, and a failure there surfaces as a 500.
        /// </summary>
        [HttpGet]
        [Route("api/clientes/distribucion/list/{tipo}/{grupo}/{zona}/{localidad}/{ruta}/{fechaIni}/{fechaFin}")]
        public List<Clientes> GetClientesDistribucionMegaTracking(string tipo, string grupo, string zona, string localidad, string ruta, string fechaIni, string fechaFin)
        {
            try
            {
                Negocio.Base.Clientes clt = new Negocio.Base.Clientes();
                List<Entidades.Base.Clientes> clientes = clt.listClientesMegaTracking(tipo, grupo, zona, localidad, ruta, fechaIni, fechaFin);

                if (clientes != null)
                    return clientes;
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
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    }
                );
            }
        }

        /// <summary>
        /// Follows the same read pattern as the other list actions, but the rows come from
        /// GetProveedores and are still typed as Clientes.
        /// </summary>
        [HttpGet]
        [Route("api/clientes/proveedores/list/")]
        public List<Clientes> GetProveedores()
        {
            try
            {
                Negocio.Base.Clientes clt = new Negocio.Base.Clientes();
                List<Entidades.Base.Clientes> clientes = clt.GetProveedores();

                if (clientes != null)
                    return clientes;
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
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    }
                );
            }
        }

        /// <summary>
        /// Returns the lighter ClientesResumido records, read through their own business class
        /// rather than Negocio.Base.Clientes.
        /// </summary>
        [HttpGet]
        [Route("api/clientes/list/")]
        public List<ClientesResumido> GetValues()
        {
            try
            {
                Negocio.Base.ClientesResumido clt = new Negocio.Base.ClientesResumido();
                List<Entidades.Base.ClientesResumido> clientes = clt.listAll();

                if (clientes != null)
                    return clientes;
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
                throw new HttpResponseException(
                    new HttpResponseMessage(System.Net.HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    }
                );
            }
        }

        /// <summary>
        /// Filters clients by the branch of the seller registered for the given imei. The seller is
        /// resolved first, and its idSucursal is the only value passed to listAllFilter.
        /// </summary>
        [HttpGet]
        [Route("api/clientes/distribucion/listfilter/{imei}")]
        public List<Clientes> GetClientesDistribucionFiltro(String imei)
        {
            try
            {
                // This lookup must run first because the branch filter below depends on it; an
                // exception raised here is reported as 500 by the filter at the end.
                VendedorDistribucion vend = new Negocio.Distribucion.VendedorDistribucion().SearchByImei(imei);

                Negocio.Base.Clientes clt = new Negocio.Base.Clientes();
                List<Entidades.Base.Clientes> clientes = clt.listAllFilter(vend.idSucursal);

                if (clientes != null)
                    return clientes;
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
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = JsonContent.instance(Utils.getMessage(ex)),
                        ReasonPhrase = "Server Error"
                    }
                );
            }
        }

        /// <summary>
        /// Creates a client from a ClientesResumido body only when no client with the same
        /// IdCliente exists. The body of the answer is a code string: 1 when the row was saved and
        /// 2 when the client already existed, and both come with status 201.
        /// </summary>
        [HttpPost]
        [Route("api/clientes/insert/")]
        public HttpResponseMessage InsertClienteNormal(ClientesResumido objCliente)
        {
            try
            {
                // ModelState holds the result of binding and validating the body; an invalid model
                // skips all database work and answers 400 Not Valid.
                if (ModelState.IsValid)
                {
                    var neg = new Negocio.Base.ClientesResumido();
                    objCliente.statusType = Entidades.StatusType.x;
                    // This lookup sits outside the inner try, so a failure here skips the 400
                    // handler and reaches the outer catch, which answers 404 with the exception
                    // message.
                    var cli = neg.Search(objCliente.IdCliente);

                    try
                    {
                        if (cli == null)
                        {
                            // Before saving, the type is forced to CLIENTE and estado to 1,
                            // overriding whatever the caller sent in those fields.
                            objCliente.IdTipoCliente = "CLIENTE";
                            objCliente.statusType = Entidades.StatusType.x;
                            objCliente.estado = 1;

                            neg.Save(objCliente);

                            string retorno = "1";
                            var response = Request.CreateResponse(HttpStatusCode.Created, retorno);
                            // The Location header is the request URI with the code appended; for
                            // example, a request to /api/clientes/insert gets
                            // /api/clientes/insert/1.
                            response.Headers.Location = new Uri(Request.RequestUri.AbsoluteUri + "/" + retorno);

                            return response;
                        }
                        else
                        {
                            // An existing IdCliente is not updated or saved again; the caller only
                            // gets code 2 back.
                            string retorno = "2";
                            var response = Request.CreateResponse(HttpStatusCode.Created, retorno);
                            response.Headers.Location = new Uri(Request.RequestUri.AbsoluteUri + "/" + retorno);

                            return response;
                        }


                    }
                    catch (Exception ex)
                    {
                        // Failures while saving come here and return 400, whose body is the fixed
                        // text followed by the full exception text from ex.ToString().
                        var response = new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest)
                        {
                            Content = JsonContent.instance(string.Format("Modelo no valido") + ex.ToString()),
                            ReasonPhrase = "Not Valid"
                        };

                        throw new HttpResponseException(response);
                    }
                }
                else
                {
                    var response = new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest)
                    {
                        Content = JsonContent.instance(string.Format("Modelo no valido")),
                        ReasonPhrase = "Not Valid"
                    };

                    throw new HttpResponseException(response);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // Because of the filter, the 400 responses thrown above pass through; anything
                // else, such as a failing Search, becomes 404 with only ex.Message as the body.
                throw new HttpResponseException(
                    new HttpResponseMessage(System.Net.HttpStatusCode.NotFound)
                    {
                        Content = JsonContent.instance(ex.Message),
                        ReasonPhrase = "Not Found"
                    }
                );
            }

        }

        /// <summary>
        /// Inserts a client through Insertar_Cliente_App when IdCliente is not found. Unlike
        /// InsertClienteNormal, it does not set the type, status or estado fields on the object
        /// before passing it on.
        /// </summary>
        [HttpPost]
        [Route("api/clientes/insert/app/")]
        public HttpResponseMessage InsertarClienteApp(ClientesResumido objCliente)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    try
                    {
                        // Here the lookup is inside the inner try, so a failing Search answers 400
                        // with the exception text instead of the 404 that the normal insert gives.
                        var neg = new Negocio.Base.ClientesResumido();
                        var cli = neg.Search(objCliente.IdCliente);

                        if (cli == null)
                        {
                            neg.Insertar_Cliente_App(objCliente);

                            string retorno = "1";
                            var response = Request.CreateResponse(HttpStatusCode.Created, retorno);
                            response.Headers.Location = new Uri(Request.RequestUri.AbsoluteUri + "/" + retorno);

                            return response;

                        }
                        else
                        {
                            // An existing client also gets code 1 and status 201, so both branches
                            // send the same answer and only the insert call differs.
                            string retorno = "1";
                            var response = Request.CreateResponse(HttpStatusCode.Created, retorno);
                            response.Headers.Location = new Uri(Request.RequestUri.AbsoluteUri + "/" + retorno);

                            return response;
                        }
                    }
                    catch (Exception ex)
                    {
                        
                        var response = new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest)
                        {
                            Content = JsonContent.instance(string.Format("Modelo no valido") + ex.ToString()),
                            ReasonPhrase = "Not Valid"
                        };

                        throw new HttpResponseException(response);
                    }
                }
                else
                {
                    var response = new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest)
                    {
                        Content = JsonContent.instance(string.Format("Modelo no valido")),
                        ReasonPhrase = "Not Valid"
                    };

                    throw new HttpResponseException(response);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                throw new HttpResponseException(
                    new HttpResponseMessage(System.Net.HttpStatusCode.NotFound)
                    {
                        Content = JsonContent.instance(ex.Message),
                        ReasonPhrase = "Not Found"
                    }
                );
            }

        }

        /// <summary>
        /// Sends the body to Actualizar_Cliente_App without first checking that the client exists,
        /// and answers code 1 with status 201 when the call returns.
        /// </summary>
        [HttpPut]
        [Route("api/clientes/update/app/{id}")]
        public HttpResponseMessage ActualizarClienteApp(String Id, ClientesResumido objCliente)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    try
                    {
                        var neg = new Negocio.Base.ClientesResumido();
                        neg.Actualizar_Cliente_App(objCliente);

                        string retorno = "1";
                        var response = Request.CreateResponse(HttpStatusCode.Created, retorno);
                        response.Headers.Location = new Uri(Request.RequestUri.AbsoluteUri + "/" + retorno);

                        return response;
                    }
                    catch (Exception ex)
                    {

                        // Any failure during the update returns 400 with the fixed text plus the
                        // exception text; the outer catch only handles failures outside this inner
                        // block.
                        var response = new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest)
                        {
                            Content = JsonContent.instance(string.Format("Modelo no valido") + ex.ToString()),
                            ReasonPhrase = "Not Valid"
                        };

                        throw new HttpResponseException(response);
                    }
                }
                else
                {
                    var response = new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest)
                    {
                        Content = JsonContent.instance(string.Format("Modelo no valido")),
                        ReasonPhrase = "Not Valid"
                    };

                    throw new HttpResponseException(response);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                throw new HttpResponseException(
                    new HttpResponseMessage(System.Net.HttpStatusCode.NotFound)
                    {
                        Content = JsonContent.instance(ex.Message),
                        ReasonPhrase = "Not Found"
                    }
                );
            }

        }
    }
}
