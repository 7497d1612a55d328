/*
 * Serves the storefront pages. The listing actions each load every product into ViewBag.product
 * for their views, and details looks one product up by its key.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using OnlineElectronicsShopping.Models;

namespace OnlineElectronicsShopping.Controllers
{
    public class HomeController : Controller
    {
        E_ShopEntities es1 = new E_ShopEntities();
        public ActionResult Index()
        {
            var context = new E_ShopEntities();
            ViewBag.product = context.Products.ToList();

            return View();
        }
        public ActionResult CatIndex()
        {
            return View();
        }
        public ActionResult About()
        {
            return View();
        }
        public ActionResult Contact()
        {
            return View();
        }
        public ActionResult details(int id =0)
        {
            var context = new E_ShopEntities();
            var item = context.Products;
            // Find looks the product up by primary key, and the same product is handed over both
            // as ViewBag.prod and as the view model.
            ViewBag.prod = item.Find(id);
            
            Product model = item.Find(id);
            // With the default id of 0 or an unknown id, Find gives null and a 404 response is
            // returned.
            if(model == null)
            {
                return HttpNotFound();

            }
            return View(model);
        }

        /// <summary>
        /// HTC, Galaxy and Samsung all pass the full product list; the controller does no filtering
        /// by brand.
        /// </summary>
        public ActionResult HTC()
        {
            var context = new E_ShopEntities();
            ViewBag.product = context.Products.ToList();
            return View();
        }

        public ActionResult Galaxy()
        {
            var context = new E_ShopEntities();
            ViewBag.product = context.Products.ToList();
            return View();
        }


        public ActionResult Samsung()
        {

            var context = new E_ShopEntities();
            ViewBag.product = context.Products.ToList();
            return View();
        }
    }
}
