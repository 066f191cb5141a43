/*
 * Serves four pages, each by putting a short text in ViewBag.Message and returning the view that
 * shares the action's name.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace ProductDashboardMVC.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            ViewBag.Message = "Modify this template to jump-start your ASP.NET MVC application.";

            return View();
        }
        public ActionResult Product()
        {
            // The same text as Index, so changing one message leaves the other unchanged.
            ViewBag.Message = "Modify this template to jump-start your ASP.NET MVC application.";

            return View();
        }
        public ActionResult About()
        {
            ViewBag.Message = "Your app description page.";

            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }
    }
}
