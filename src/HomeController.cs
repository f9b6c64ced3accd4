/*
 * Serves the MVC home page view, with its title set in ViewBag.
 */
using System.Web.Mvc;

namespace BridaRia.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            ViewBag.Title = "Home Page";

            return View();
        }
    }
}
