/*
 * Handles customer sign-in, sign-up and role management by reading raw form values from Request
 * and checking or writing them through the E_ShopEntities context. Login loads every customer and
 * then every admin into memory and compares name and password in turn. A customer match goes to
 * this controller's Index and an admin match goes to the Admin controller's Index. Signup1 saves a
 * new Customer, CheckUserName answers JSON true or false on whether an email is already stored,
 * and the Role actions pass straight through to the Roles API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using OnlineElectronicsShopping.Models;

namespace OnlineElectronicsShopping.Controllers
{
    public class AccountController : Controller
    {
        /// <summary>
        /// Created with the controller and shared by every action in it.
        /// </summary>
        E_ShopEntities es = new E_ShopEntities();
        // GET: Account
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Login()
        {
            return View();
        }

        public ActionResult loginn()
        {
            string name = Request["n1"];
            string password = Request["p1"];

            // Both tables are loaded in full before either is checked; because customers are tried
            // first, a name and password present in both tables lead to the customer page.
            List<Customer> searchresult = es.Customers.ToList();
            List<Admin> searchresult1 = es.Admins.ToList();
            foreach(var check in searchresult)
            {
                // The comparison is exact and case-sensitive, and a missing form field yields
                // null, which matches no stored value.
                if(check.Name.Equals(name) && check.Password.Equals(password))
                {
                    return RedirectToAction("Index", "Account");

                }
            }
            foreach(var check in searchresult1)
            {
                if(check.Name.Equals(name) && check.Password.Equals(password))
                {
                    return RedirectToAction("Index", "Admin");
                }
            }
            // Reached only when neither table has a matching name and password, returning the user
            // to the login form.
            return RedirectToAction("Login", "Account");
        }

        public ActionResult Signup()
        {
            return View();
        }
        public ActionResult Signup1()
        {
            Customer ss = new Customer();
            ss.Name = Request["uname"];
            ss.Password = Request["password"];
            ss.Email = Request["email"];
            ss.DOB= Request["calender"];
            ss.Gender = Request["gen"];
            // SaveChanges writes the new row; whether the email is already stored is answered
            // separately by CheckUserName.
            es.Customers.Add(ss);
            es.SaveChanges();
            return RedirectToAction("Index", "Account");
        }

        public ActionResult Logout()
        {
            return RedirectToAction("Index", "Home");
        }
        public JsonResult CheckUserName()
        {
            string name = Request["email"];
            List<Customer> searchresult = es.Customers.ToList();

            foreach(var check in searchresult)
            {
                if(check.Email.Equals(name))
                {
                    // True means the email was found, so it is already in use; AllowGet lets the
                    // check be made with a GET request.
                    return Json(true, JsonRequestBehavior.AllowGet);

                }
            }
            return Json(false, JsonRequestBehavior.AllowGet);
        }
        public ActionResult Role()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Role(string RoleName)
        {
            // Creation goes through whichever role provider is configured; both role actions then
            // render the Role view again.
            Roles.CreateRole(RoleName);
            return View();
        }
        [HttpPost]
        public ActionResult UserRole(string RoleName, string UserName)
        {
            Roles.AddUserToRole(UserName, RoleName);
            return View("Role");
        }
    }
}
