/*
 * Sets up Web API routing: attribute routes are mapped first, then the convention route
 * api/{controller}/{id}, where id is optional.
 */
using System.Web.Http;

namespace BridaRia
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
