/*
 * Serves the cart, shopping cart and checkout pages as views only, loading and passing no data to
 * them.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace OnlineElectronicsShopping.Controllers
{
    public class CartController : Controller
    {
        // GET: Cart
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult shoppingcart()
        {
            return View();
        }
        public ActionResult checkout()
        {
            return View();
        }
    }
}
