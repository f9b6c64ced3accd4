/*
 * Returns the company record through a GET action that calls Negocio.Base.Company.Search,
 * answering 404 when the result is null and 500 for any other failure, with a body built by
 * Utils.getMessage.
 */
namespace BridaRia.Controllers
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using Entidades.Base;
    using BridaRia.Helpers;

    public class CompanyController : ApiController
    {
        [HttpGet]
        public Company GetValue(int id)
        {
            try
            {
                Negocio.Base.Company DatosEmpresa = new Negocio.Base.Company();
                Entidades.Base.Company Empresa = DatosEmpresa.Search();

                // Only a null company triggers the 404. The HttpResponseException thrown for it is
                // excluded by the catch filter below, so it is not turned into a 500.
                if (Empresa != null)                    
                    return Empresa;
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
