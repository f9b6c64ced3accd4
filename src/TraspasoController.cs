/*
 * Handles stock transfers for mobile clients. GetValues finds a seller's mobile parameters and
 * lists the transfers for that seller's IdAlmacenV warehouse. Post saves a new transfer together
 * with the company record and answers 201. PutValue gives a transfer the rConsolidarMovil status
 * and hands it to ConsolidarTraspaso, answering 202. Invalid models and errors inside the business
 * calls give 400, and other exceptions escaping Post and PutValue become 404.
 */
using Entidades;
using Entidades.Base;
using Entidades.Distribucion;
using Entidades.Inventario;
using BridaRia.Helpers;
using Negocio.Base;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class TraspasoController : ApiController
    {
        // GET api/<controller>

        [HttpGet()]
        [Route("api/traspaso/list/{IdVendedor}")]
        public HttpResponseMessage GetValues(string IdVendedor)
        {
            HttpResponseMessage rsp = null;
            try
            {
                // If no parameters exist for IdVendedor and parametro is null, the next line
                // throws and the catch below answers 500.
                Entidades.Base.ParametroMobil parametro = new Negocio.Base.ParametroMobil().searchByIdVendedor(IdVendedor);
                Negocio.Distribucion.Traspaso trans = new Negocio.Distribucion.Traspaso();
                // Only IdAlmacenV is used here, not IdAlmacenP, and it is passed to ListByAlmacen
                // together with relTraspaso.cDetTraspaso.
                List<Entidades.Distribucion.Traspaso> lst = trans.ListByAlmacen(parametro.IdAlmacenV, relTraspaso.cDetTraspaso);
                // Null gives a 404 that is returned normally, while an empty list gives 200.
                if (lst != null)
                {
                    rsp = Request.CreateResponse(HttpStatusCode.OK, lst);
                }
                else
                {
                    rsp = Request.CreateResponse(HttpStatusCode.NotFound, "Traspasos No Encontrados.!");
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
        public HttpResponseMessage Post(Entidades.Distribucion.Traspaso objTraspaso)
        {
            try
            {
                if (ModelState.IsValid)
                {

                    try
                    {

                        Negocio.Distribucion.Traspaso objNegTraspaso = new Negocio.Distribucion.Traspaso();
                        Negocio.Base.Company cmpdt = new Negocio.Base.Company();
                        Entidades.Base.Company cmp;

                        // The company record is loaded first because Save takes it as its second
                        // argument.
                        cmp = cmpdt.Search();

                        objTraspaso.statusType = StatusType.Activo;
                        // Both fields are set on the server, so any status or description sent by
                        // the client is replaced.
                        objTraspaso.Descripcion = "TRASPASO DESDE MOVIL";
                        objNegTraspaso.Save(objTraspaso, cmp);
                        var response = Request.CreateResponse(HttpStatusCode.Created, objTraspaso.IdTraspaso.ToString());

                        response.Headers.Location = new Uri(Url.Link("DefaultApi", new { id = objTraspaso.IdTraspaso.ToString() }));
                        return response;
                    }
                    catch (Exception ex)
                    {
                        var resp = new HttpResponseMessage(HttpStatusCode.BadRequest);
                        resp.Content = JsonContent.instance(string.Format("Modelo no valido"));
                        // HTTP reason phrases sit on the status line and cannot hold line breaks,
                        // so carriage returns and newlines in the message are turned into spaces
                        // before it is appended.
                        resp.ReasonPhrase = "Not Valid " + ex.Message.Replace('\r', ' ').Replace('\n', ' ');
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

        // PUT api/<controller>/5
        [HttpPut()]
        [Route("api/traspaso/{id}")]
        public HttpResponseMessage PutValue(long id, Entidades.Distribucion.Traspaso objTraspaso)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    Negocio.Distribucion.Traspaso objNegTraspaso = new Negocio.Distribucion.Traspaso();
                    // The status is set on the object before the call, so ConsolidarTraspaso
                    // receives it with the rest of the transfer.
                    objTraspaso.statusType = StatusType.rConsolidarMovil;
                    try
                    {
                        objNegTraspaso.ConsolidarTraspaso(objTraspaso);
                        // The reply and the link use objTraspaso.IdTraspaso from the request body.
                        var response = Request.CreateResponse(HttpStatusCode.Accepted, objTraspaso.IdTraspaso.ToString());

                        response.Headers.Location = new Uri(Url.Link("DefaultApi", new { controller = "traspaso", id = objTraspaso.IdTraspaso.ToString() }));
                        return response;
                    }
                    catch (Exception ex)
                    {
                        var resp = new HttpResponseMessage(HttpStatusCode.BadRequest);
                        // The fixed text is joined to ex.ToString() with no separator, so the body
                        // carries the full exception text, including its stack trace.
                        resp.Content = JsonContent.instance(string.Format("Modelo no valido") + ex.ToString());
                        resp.ReasonPhrase = "Not Valid";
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

    }
}
