/*
 * Lists the command stations known to the business layer and, in a second action, adds the
 * printers visible to the machine running the service. Both actions start from
 * Negocio.Base.ComandaLocal.GetComandaLocal. The printer action then queries Windows Management
 * Instrumentation for Win32_Printer and appends one entry for each qualifying printer. Errors
 * follow the usual pattern: a null list gives 404 and other exceptions give 500.
 */
namespace BridaRia.Controllers
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Collections.Generic;
    using System.Linq;
    using Entidades.Base;
    using BridaRia.Helpers;
    using System.Management;

    public class ComandaLocalController : ApiController
    {


        /// <summary>
        /// Returns the stored command stations unchanged; only a null list is reported as 404.
        /// </summary>
        [HttpGet]
        [Route("api/comandalocal/list")]
        public List<ComandaLocal> GetZonas()
        {
            try
            {
                Negocio.Base.ComandaLocal DatosComandaLocal = new Negocio.Base.ComandaLocal();
                List<Entidades.Base.ComandaLocal> ComandaLocal = DatosComandaLocal.GetComandaLocal();

                if (ComandaLocal != null)
                    return ComandaLocal;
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


        [HttpGet]
        [Route("api/comandalocal/list/imprimir")]
        public List<ComandaLocal> GetImpresoras()
        {
            try
            {
                Negocio.Base.ComandaLocal DatosComandaLocal = new Negocio.Base.ComandaLocal();
                List<Entidades.Base.ComandaLocal> ListComanda = DatosComandaLocal.GetComandaLocal();

                ComandaLocal Comanda;

                // The query runs against the local machine, so the printers listed are those
                // installed where this service is hosted, not on the caller's device.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * from Win32_Printer");
                foreach (ManagementBaseObject printer in searcher.Get())
                {
                    object printerName = printer.GetPropertyValue("Name");
                    // Convert.ToBoolean turns a null property value into false, so a printer
                    // lacking Default or Network data is treated as not qualifying.
                    bool isDefault = Convert.ToBoolean(printer.GetPropertyValue("Default"));
                    bool isNetworkPrinter = Convert.ToBoolean(printer.GetPropertyValue("Network"));

                    // Only the default printer and network printers are added; a local printer
                    // that is not the default is skipped. Each added entry carries Descripcion
                    // Servidor, IdComanda 00 and the printer name, so several entries can share
                    // IdComanda 00.
                    if (isDefault || isNetworkPrinter)
                    {
                        Comanda = new ComandaLocal();
                        Comanda.Descripcion = "Servidor";
                        Comanda.Impresora = printerName.ToString();
                        Comanda.IdComanda = "00";
                        ListComanda.Add(Comanda);
                    }
                }

                if (ListComanda != null)
                    return ListComanda;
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
    }
}
