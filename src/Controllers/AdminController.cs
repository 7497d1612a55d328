/*
 * Provides the admin side of product management: adding, deleting, looking up, editing and listing
 * Product rows through one E_ShopEntities context. Each write action reads named form fields from
 * Request, applies them to a Product, calls SaveChanges and redirects to Index. Updating takes two
 * steps: Update1 loads a product by id into ViewBag.X for the edit form, and Update_Product writes
 * the submitted fields back to the row with that id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using OnlineElectronicsShopping.Models;

namespace OnlineElectronicsShopping.Controllers
{
    public class AdminController : Controller
    {
        E_ShopEntities es1 = new E_ShopEntities();
        // GET: Admin
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult ADD(HttpPostedFileBase file)
        {
            return View();
        }
        public ActionResult ADD1(HttpPostedFileBase file)
        {
            Product add = new Product();
            string name = Request["N1"];
            string quan = Request["Q1"];
            string price = Request["A1"];
            add.Name = name;
            add.Amount = price;
            // Convert.ToInt32 gives 0 for a null Q1 and throws FormatException for non-numeric
            // text.
            add.Quatity =Convert.ToInt32(quan);
            add.Category = Request["category"];
            // Only a non-empty upload whose lower-cased extension is one of the four image types
            // is stored, so "Phone.PNG" passes as ".png"; otherwise the product is saved with no
            // image.
            if (file != null && file.ContentLength > 0 && new[] { ".gif", ".jpg", ".jpeg", ".png" }.Contains(Path.GetExtension(file.FileName).ToLower()))
            {
                    // Image keeps FileName exactly as sent, while the file on disk uses only its
                    // name part under ~/Uploads/images.
                    add.Image = file.FileName;
                    var filename = Path.GetFileName(file.FileName);
                   var path1 = Path.Combine(Server.MapPath("~/Uploads/images"), filename);
                    file.SaveAs(path1);
            }
                es1.Products.Add(add);
                es1.SaveChanges();
            return RedirectToAction("Index", "Admin");

        }
        public ActionResult Delete()
        {
            return View();
        }
        public ActionResult Delete1()
        {
            // int.Parse throws when ID is missing or not a number, and First throws when no
            // product has that id.
            int Id = int.Parse(Request["ID"]);
            Product delete = es1.Products.First(x => x.PId == Id);
            es1.Products.Remove(delete);
            es1.SaveChanges();
            return RedirectToAction("Index", "Admin");
        }
        public ActionResult Delete_prod(int id)
        {
            // The form values are copied onto the product before Remove, so the row is deleted
            // whatever they hold, though a non-numeric quan still throws first.
            var del = es1.Products.First(x => x.PId == id);
            string name = Request["uname"];
            string quan = Request["quan"];
            string price = Request["price"];
            string category = Request["category"];
            del.Name = name;
            del.Quatity = Convert.ToInt32(quan);
            del.Amount = price;
            del.Category = category;
            es1.Products.Remove(del);
            es1.SaveChanges();
            return RedirectToAction("Index", "Admin");
        }

        public ActionResult Update()
        {
            return View();
        }
        public ActionResult Update1()
        {
            int id = int.Parse(Request["PId"]);
            ViewBag.X = es1.Products.First(x => x.PId == id);
            return View();
        }
        public ActionResult Update_Product(int id = 0 )
        {
            // id is 0 when no value is bound, and First throws if no product has the requested id.
            var up = es1.Products.First(x => x.PId == id);
            string name = Request["uname"];
            string quan = Request["quan"];
            string price = Request["price"];
            string category = Request["category"];
            // Image is set from a plain form value named file, not from an upload, and no file is
            // saved here.
            string image = Request["file"];
            up.Name = name;
            up.Quatity = Convert.ToInt32(quan);
            up.Amount = price;
            up.Category = category;
            up.Image = image;
            es1.SaveChanges();
            return RedirectToAction("Index", "Admin");
        }
        public ActionResult ViewAll()
        {
            // Passes the whole product table to the list view.
            ViewBag.X = es1.Products.ToList();
            return View();
        }
    }
}
