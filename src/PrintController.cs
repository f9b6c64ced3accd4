/*
 * Sends orders and accounts to printers by constructing report objects (RptTestComanda,
 * RptComanda, RptCuenta). No instance is used after construction, so building each one is the
 * whole print step. PostValue looks up a ProductLocal for each order line, groups the lines by the
 * printer of their product and builds one comanda per distinct printer. PostReporteCuenta builds a
 * single account report with prices for the printer named in the route. A failed print does not
 * fail the request: it saves an ERROR NotificacionLocal and appends the exception to a daily log
 * file through WriteLog, and the client still gets 201.
 */
using ReportsTelerik;
using Entidades.Base;
using BridaRia.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Entidades.Reports;

namespace BridaRia.Controllers
{
    public class PrintController : ApiController
    {

        [HttpPost]
        [Route("api/print/test/")]
        public HttpResponseMessage TestImpresion(ParametroMobil objParametroMobil)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    try
                    {
                        // Every ComandaLocal entry is tried, so one test page is produced for each
                        // configured printer.
                        var objLocales = new Negocio.Base.ComandaLocal().GetComandaLocal();

                        foreach (var item in objLocales)
                        {
                            //crear reporte
                            try
                            {
                                // Each printer gets its own try, so one failing printer does not
                                // stop the test of the others; the failure is only written to the
                                // console.
                                RptTestComanda reprt = new RptTestComanda(objParametroMobil, item.Impresora);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("Excepcion Test Impresoras" + ex.Message);
                            }
                        }

                        // The body and Location use the IdCodigo of the posted parameters; nothing
                        // in the response shows which printers succeeded.
                        var response = Request.CreateResponse(HttpStatusCode.Created, objParametroMobil.IdCodigo.ToString());
                        response.Headers.Location = new Uri(Url.Link("DefaultApi", new
                        {
                            controller = "print", id = objParametroMobil.IdCodigo.ToString()
                        }));

                        return response;
                    }
                    catch (Exception ex)
                    {
                        // Any failure while loading ComandaLocal entries or building the response
                        // gets the same 400 and the same text as an invalid model.
                        var message1 = string.Format("Modelo no valido");
                        HttpResponseMessage response1 = new HttpResponseMessage(HttpStatusCode.BadRequest);
                        response1.Content = JsonContent.instance(message1);
                        response1.ReasonPhrase = "Not Valid";
                        throw new HttpResponseException(response1);
                    }
                }
                else
                {
                    var message = string.Format("Modelo no valido");
                    HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.BadRequest);
                    response.Content = JsonContent.instance(message);
                    response.ReasonPhrase = "Not Valid";
                    throw new HttpResponseException(response);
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

        [HttpPost]
        public HttpResponseMessage PostValue(PedidoFood objOrder)
        {



            try
            {
                if (ModelState.IsValid)
                {
                    // objList keeps one entry per order line, in order, and repeats a product that
                    // appears on several lines.
                    List<ProductLocal> objList = new List<ProductLocal>();
        
                    try
                    {
                        Negocio.Base.ProductLocal ProductLocalBu = new Negocio.Base.ProductLocal();
                        // A lookup failure stops the whole request with a 400 before anything
                        // prints; the reason phrase carries the exception message on one line
                        // because carriage returns and line feeds are replaced with spaces.
                        foreach (var item in objOrder.CollectionDetailOrder)
                        {
                            ProductLocal objPLocal = ProductLocalBu.SearchById(item.IdProducto.ToString());
                            objList.Add(objPLocal);
                        }
                    }
                    catch (Exception ex)
                    {
                        var message = string.Format("Modelo no valido");
                        HttpResponseMessage response1 = new HttpResponseMessage(HttpStatusCode.BadRequest);
                        response1.Content = JsonContent.instance(message);
                        response1.ReasonPhrase = "Not Valid " + ex.Message.Replace('\r', ' ').Replace('\n', ' ');
                        throw new HttpResponseException(response1);
                    }

                    // Builds the set of target printers: products without a printer are dropped
                    // and Distinct leaves each printer once. For example, lines for A (kitchen), B
                    // (bar) and C (kitchen) give two printers. A null entry left by SearchById
                    // would make this projection throw, and the outer handler would turn that into
                    // a 404.
                    var Impresoras = objList.Where(objLocal => objLocal.Impresora != null).Select(objLocal => objLocal.Impresora).Distinct().ToList();
                    List<RptPedidoFood> objLstDy = null;
                    foreach (var objImpresora in Impresoras)
                        try
                        {
                            // The list is recreated for each printer, so lines never carry over
                            // from one comanda to the next.
                            objLstDy = new List<RptPedidoFood>();

                            foreach (var detObject in objOrder.CollectionDetailOrder)
                            {

                                // A line goes to this printer only if its product maps to it; in
                                // the example the kitchen comanda gets A and C, and the bar
                                // comanda gets B.
                                ProductLocal objProduct = objList.Where(objLocal => objLocal.IdProducto == detObject.IdProducto & objLocal.Impresora == objImpresora).FirstOrDefault();
                                if (objProduct != null)
                                {
                                    RptPedidoFood RptPedidoFood = new RptPedidoFood();
                                    RptPedidoFood.IdPedido = objOrder.IdPedido;
                                    // Each line is stamped with the server time when it is built,
                                    // not with a date taken from the order.
                                    RptPedidoFood.Fecha = DateTime.Now;
                                    RptPedidoFood.Descripcion = detObject.Descripcion;
                                    RptPedidoFood.IdVendedor = objOrder.IdVendedor;
                                    RptPedidoFood.Cantidad = detObject.Cantidad;
                                    RptPedidoFood.IdProducto = detObject.IdProducto;
                                    RptPedidoFood.DescripcionProducto = objProduct.Descripcion;
                                    objLstDy.Add(RptPedidoFood);

                                }
                            }
                    
                            // The comanda gets the whole order plus only this printer's lines; an
                            // exception here is caught below and the loop moves on to the next
                            // printer.
                            RptComanda reprt = new RptComanda(objOrder, objImpresora, objLstDy);

                        }
                        catch (Exception ex)
                        {
                            // The failure is recorded as an INSERT of an ERROR notification tied
                            // to the seller, naming the order and the printer, so it can be seen
                            // later; Estado is set to 1.
                            Negocio.Base.NotificacionLocal notificationLocalBu = new Negocio.Base.NotificacionLocal();
                            NotificacionLocal notificationLocal = new NotificacionLocal();

                            notificationLocal.Tipo = "ERROR";
                            notificationLocal.Descripcion = "No se pudo imprimir la comanda del Pedido #" +objOrder.IdPedido+" - ("+ objOrder.Descripcion+")Impresora:"+ objImpresora;
                            notificationLocal.Estado = 1;
                            notificationLocal.IdUsuario = objOrder.IdVendedor;


                            notificationLocal.statusType = Entidades.StatusType.INSERT;
                            notificationLocalBu.Save(notificationLocal);


                            // The full exception text, with its stack trace, goes to the daily
                            // log. If saving the notification or writing the log throws, the outer
                            // handler turns the request into a 404.
                            WriteLog(ex.ToString());

                        }

                    // The answer is 201 with body "1" whether or not any comanda printed; failures
                    // only show up as notifications and log lines.
                    var response = Request.CreateResponse(HttpStatusCode.Created, "1");
                    response.Headers.Location = new Uri(Url.Link("DefaultApi", new
                    {
                        id = 1
                    }));

                    return response;
                }
                else
                {
                    var message = string.Format("Modelo no valido");
                    HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.BadRequest);
                    response.Content = JsonContent.instance(message);
                    response.ReasonPhrase = "Not Valid";
                    throw new HttpResponseException(response);
                }
            }
            catch (Exception ex) when (!(ex is HttpResponseException))
            {
                // Exceptions other than HttpResponseException, such as a null order or null
                // CollectionDetailOrder, end as a 404 with the raw exception message.
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = JsonContent.instance(ex.Message),
                    ReasonPhrase = "Not Found"
                });
            }
        }



        [HttpPost]
        [Route("api/print/cuenta/{impresora}/")]
        public HttpResponseMessage PostReporteCuenta(string impresora, PedidoFood objOrder)
        {



            try
            {
                if (ModelState.IsValid)
                {
                    // Company and ParFacturaLocal are loaded before the product lookups and
                    // outside their try, so a failure here becomes a 404 through the outer
                    // handler, not a 400.
                    Company objCompany = new Negocio.Base.Company().Search();
                    ParFacturaLocal objParFactura = new Negocio.Base.ParFacturaLocal().Search();

                    List<ProductLocal> objList = new List<ProductLocal>();

                    try
                    {
                        Negocio.Base.ProductLocal ProductLocalBu = new Negocio.Base.ProductLocal();
                        foreach (var item in objOrder.CollectionDetailOrder)
                        {
                            ProductLocal objPLocal = ProductLocalBu.SearchById(item.IdProducto.ToString());
                            objList.Add(objPLocal);
                        }
                    }
                    catch (Exception ex)
                    {
                        // As in PostValue, a failed product lookup ends the request with a 400 and
                        // prints nothing.
                        var message = string.Format("Modelo no valido");
                        HttpResponseMessage response1 = new HttpResponseMessage(HttpStatusCode.BadRequest);
                        response1.Content = JsonContent.instance(message);
                        response1.ReasonPhrase = "Not Valid " + ex.Message.Replace('\r', ' ').Replace('\n', ' ');
                        throw new HttpResponseException(response1);
                    }

                    List<RptPedidoFood> objLstDy = null;

                    //IMPRIMIR LA CUENTA
                    


                        try
                        {
                            objLstDy = new List<RptPedidoFood>();

                            foreach (var detObject in objOrder.CollectionDetailOrder)
                            {

                                // Lines are matched by IdProducto alone, with no printer filter,
                                // because the whole account goes to the one printer named in the
                                // route; lines whose product was not found are left out.
                                ProductLocal objProduct = objList.Where(objLocal => objLocal.IdProducto == detObject.IdProducto).FirstOrDefault();
                                if (objProduct != null)
                                {
                                    RptPedidoFood RptPedidoFood = new RptPedidoFood();
                                    RptPedidoFood.IdPedido = objOrder.IdPedido;
                           
                                    RptPedidoFood.Fecha = DateTime.Now;
                                    RptPedidoFood.Descripcion = detObject.Descripcion;
                                    RptPedidoFood.IdVendedor = objOrder.IdVendedor;
                                    RptPedidoFood.Cantidad = detObject.Cantidad;
                                    // Unlike the comanda lines, account lines carry Precio from
                                    // the order detail.
                                    RptPedidoFood.Precio = detObject.Precio;
                                    RptPedidoFood.IdProducto = detObject.IdProducto;
                                    RptPedidoFood.DescripcionProducto = objProduct.Descripcion;
                                    objLstDy.Add(RptPedidoFood);

                                }
                            }

                            // The printer name comes from the route segment and is passed on
                            // without checks.
                            RptCuenta reprt = new RptCuenta(objParFactura, objCompany, objOrder, impresora, objLstDy);
                        }
                        catch (Exception ex)
                        {
                            // A print failure is recorded the same way as for comandas, with the
                            // text naming the service number and the printer from the route.
                            Negocio.Base.NotificacionLocal notificationLocalBu = new Negocio.Base.NotificacionLocal();
                            NotificacionLocal notificationLocal = new NotificacionLocal();

                            notificationLocal.Tipo = "ERROR";
                            notificationLocal.Descripcion = "No se pudo imprimir la cuenta del Servicio #" + objOrder.IdPedido + " - (" + objOrder.Descripcion + ")Impresora:" + impresora;
                            notificationLocal.Estado = 1;
                            notificationLocal.IdUsuario = objOrder.IdVendedor;


                            notificationLocal.statusType = Entidades.StatusType.INSERT;
                            notificationLocalBu.Save(notificationLocal);


                            WriteLog(ex.ToString());

                        }


                    // The client gets 201 with body "1" even when printing failed; only the
                    // notification and the log show the failure.
                    var response = Request.CreateResponse(HttpStatusCode.Created, "1");
                    response.Headers.Location = new Uri(Url.Link("DefaultApi", new
                    {
                        controller = "print", id = 1
                    }));

                    return response;
                }
                else
                {
                    var message = string.Format("Modelo no valido");
                    HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.BadRequest);
                    response.Content = JsonContent.instance(message);
                    response.ReasonPhrase = "Not Valid";
                    throw new HttpResponseException(response);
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

        /// <summary>
        /// Appends one entry to a text file for the current day, named from the month, day and year
        /// of DateTime.Today, so entries written on the same day share a file.
        /// </summary>
        public static void WriteLog(string strLog)
        {
            FileStream loFileStream = null;
            DirectoryInfo loDirectoryInfo = null;
            FileInfo loFileInfo;
            string lstrLogFile = "C:\\Logs\\";
            lstrLogFile = lstrLogFile + "Log-" + DateTime.Today.ToString("MM-dd-yyyy") + ".txt";
            loFileInfo = new FileInfo(lstrLogFile);
            // The folder is created when missing, so the first write on a new machine does not
            // fail on the path.
            loDirectoryInfo = new DirectoryInfo(loFileInfo.DirectoryName);
            if (!loDirectoryInfo.Exists)
                loDirectoryInfo.Create();

            // A missing file is created and an existing one is opened in Append mode; both give a
            // stream positioned at the end, so earlier entries are kept.
            if (!loFileInfo.Exists)
                loFileStream = loFileInfo.Create();
            else
                loFileStream = new FileStream(lstrLogFile, FileMode.Append);

            StreamWriter loStreamWriter = new StreamWriter(loFileStream);
            loStreamWriter.WriteLine(strLog);
            // Closing the writer also closes the FileStream it wraps; no try/finally is used, so
            // an exception from WriteLine skips the close.
            loStreamWriter.Close();
        }
    }
}
