/*
 * Checks that each HomeController page action returns a view whose ViewData carries that page's
 * message. Index and Product share one text.
 */
using ProductDashboardMVC.Controllers;
using System.Web.Mvc;
using Xunit;

namespace ProductDashboardMVC.Tests
{
    public class HomeControllerTests
    {
        [Fact]
        public void EachPageGetsItsMessage()
        {
            HomeController controller = new HomeController();
            Assert.Equal("Modify this template to jump-start your ASP.NET MVC application.", Message(controller.Index()));
            Assert.Equal("Modify this template to jump-start your ASP.NET MVC application.", Message(controller.Product()));
            Assert.Equal("Your app description page.", Message(controller.About()));
            Assert.Equal("Your contact page.", Message(controller.Contact()));
        }

        /// <summary>
        /// The cast is unchecked, so an action that returns anything but a ViewResult fails the
        /// test with an InvalidCastException.
        /// </summary>
        private static object Message(ActionResult result)
        {
            return ((ViewResult)result).ViewData["Message"];
        }
    }
}
