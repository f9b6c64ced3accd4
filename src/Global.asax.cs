/*
 * At startup, applies the Web API configuration first and then adds the MVC routes to the global
 * route table.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace BridaRia
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
