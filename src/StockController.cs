/*
 * Returns the stock visible to one seller. It reads the seller's mobile parameters by IdVendedor
 * and fetches stock for warehouse IdAlmacenP. When IdAlmacenV differs, it also fetches that
 * warehouse's stock and appends it. Rows without a product id are then dropped.
 */
using BridaRia.Helpers;
using Negocio.Distribucion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class StockController : ApiController
    {

        [HttpGet]
        [Route("api/stock/list/{IdVendedor}")]
        public HttpResponseMessage GetValues(string IdVendedor)
        {
            HttpResponseMessage response = null;
            try
            {
                Entidades.Base.ParametroMobil parametrosVendedors = new Negocio.Base.ParametroMobil().searchAllofDefault(IdVendedor);
                Stock _stock = new Negocio.Distribucion.Stock();
                List<Entidades.Distribucion.Stock> listVendedorStock;
                List<Entidades.Distribucion.Stock> listAlmacenStock;
                // Equal warehouse ids need a single query; different ids are queried separately
                // and merged below.
                if (parametrosVendedors.IdAlmacenP == parametrosVendedors.IdAlmacenV)
                {
                    listVendedorStock = _stock.GetStock(parametrosVendedors.IdAlmacenP);
                }
                else
                {
                    listVendedorStock = _stock.GetStock(parametrosVendedors.IdAlmacenP);
                    listAlmacenStock = _stock.GetStock(parametrosVendedors.IdAlmacenV);
                    // The IdAlmacenV rows are appended after the IdAlmacenP rows, or replace a
                    // null first result. Rows are not combined, so a product stocked in both
                    // warehouses appears twice. Example: 4 rows for IdAlmacenP 3 and 2 rows for
                    // IdAlmacenV 5 give 6 rows.
                    if (listAlmacenStock != null)
                    { if (listVendedorStock == null) listVendedorStock = listAlmacenStock; else listVendedorStock.AddRange(listAlmacenStock); }
                }
                // The null-conditional keeps a null result null, which leads to 404; removing rows
                // whose IdProducto is null can leave an empty list, which is still sent with 200.
                listVendedorStock = listVendedorStock?.Where(obj => obj.IdProducto != null).ToList();

                if (listVendedorStock != null)
                    response = Request.CreateResponse(HttpStatusCode.OK, listVendedorStock);
                else
                    response = Request.CreateResponse(HttpStatusCode.NotFound, "Stock No Encontrado.!");

                return response;
            }
            catch (Exception ex)
            {
                // This catch has no filter, so every exception becomes 500 with the
                // Utils.getMessage text.
                var resp = new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = JsonContent.instance(Utils.getMessage(ex)),
                    ReasonPhrase = "Server Error"
                };
                throw new HttpResponseException(resp);
            }
        }
    }
}
