using System.Diagnostics;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace OnlineElectronicsShopping.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Redirects are not followed, so tests see the 302 itself and can read its Location
        /// header. All tests share this one client.
        /// </summary>
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };

        static string Unique(string name)
        {
            // Appends the first 8 hex digits of a new GUID, so reruns against the same database do
            // not collide on names.
            return name + Guid.NewGuid().ToString("N")[..8];
        }

        static string Get(string url)
        {
            // Blocks on the request. A non-success status throws, which fails the test.
            return client.GetStringAsync(url).Result;
        }

        static HttpResponseMessage Post(string url, string form)
        {
            return client.PostAsync(url, new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
        }

        /// <summary>
        /// Posts the admin form with quantity 5 and price 250 and expects a 302. It then returns
        /// the id from the ViewAll cell just before the name cell. If no row matches, parsing the
        /// empty group throws.
        /// </summary>
        static int Add(string name, string category, string extension = ".gif")
        {
            var form = new MultipartFormDataContent();
            form.Add(new StringContent(name), "N1");
            form.Add(new StringContent("5"), "Q1");
            form.Add(new StringContent("250"), "A1");
            form.Add(new StringContent(category), "category");
            form.Add(new ByteArrayContent(new byte[] { 71, 73, 70 }), "file", name + extension);
            Assert.Equal(HttpStatusCode.Found, client.PostAsync("Admin/ADD1", form).Result.StatusCode);
            return int.Parse(Regex.Match(Get("Admin/ViewAll"), "<td>(\\d+)</td><td>" + name + "</td>").Groups[1].Value);
        }

        [Fact]
        public void AddedProductShowsOnHome()
        {
            string name = Unique("Phone");
            int id = Add(name, "HTC");
            Assert.Contains("<a href=\"/Home/details/" + id + "\">" + name + "</a>", Get(""));
            // The upload is served back byte for byte under its original name.
            Assert.Equal(new byte[] { 71, 73, 70 }, client.GetByteArrayAsync("Uploads/images/" + name + ".gif").Result);
            // A second upload with a .txt name must not be served as a file.
            Add(name, "HTC", ".txt");
            Assert.Equal(HttpStatusCode.NotFound, client.GetAsync("Uploads/images/" + name + ".txt").Result.StatusCode);
        }

        [Fact]
        public void BrandPageListsOnlyItsBrand()
        {
            string samsung = Unique("Samsung"), htc = Unique("Htc");
            Add(samsung, "Samsung");
            Add(htc, "HTC");
            string page = Get("Home/Samsung");
            Assert.Contains(samsung, page);
            Assert.DoesNotContain(htc, page);
        }

        [Fact]
        public void DetailsShowsProductAndUnknownIdIsNotFound()
        {
            string name = Unique("Phone");
            Assert.Contains("<h2>" + name + "</h2>", Get("Home/details/" + Add(name, "Galaxy")));
            Assert.Equal(HttpStatusCode.NotFound, client.GetAsync("Home/details/999999").Result.StatusCode);
        }

        [Fact]
        public void PagesAnswer()
        {
            foreach (var url in new[] { "Home/CatIndex", "Home/About", "Home/Contact", "Cart", "Cart/shoppingcart", "Cart/checkout", "Account", "Account/Login", "Account/Signup", "Account/Role", "Admin", "Admin/ADD", "Admin/Delete", "Admin/Update" })
            {
                Assert.Equal(HttpStatusCode.OK, client.GetAsync(url).Result.StatusCode);
            }
        }

        [Fact]
        public void CheckUserNameFindsSignedUpEmail()
        {
            string email = Unique("ann") + "@example.org";
            Post("Account/Signup1", "uname=ann&password=pw&email=" + email);
            // The endpoint answers the bare text true or false. Prefixing x gives an email that
            // was never signed up.
            Assert.Equal("true", Get("Account/CheckUserName?email=" + email));
            Assert.Equal("false", Get("Account/CheckUserName?email=x" + email));
        }

        [Fact]
        public void LoginSendsCustomerAdminAndWrongPassword()
        {
            string customer = Unique("ann"), admin = Unique("boss");
            Post("Account/Signup1", "password=pw&uname=" + customer + "&email=" + customer);
            // Inserts the admin row directly with the sqlite3 tool, binding name and password as
            // parameters. The path resolves from the test's working directory.
            Process.Start("sqlite3", new[] { "../../../../src/App_Data/E_Shop.sqlite", ".param set :n " + admin, ".param set :p pw", "INSERT INTO Admins (Name, Password) VALUES (:n, :p)" }).WaitForExit();
            // The redirect target tells the outcome: /Account for a customer, /Admin for an admin,
            // and /Account/Login for a wrong password.
            Assert.Equal("/Account", Post("Account/loginn", "p1=pw&n1=" + customer).Headers.Location.OriginalString);
            Assert.Equal("/Admin", Post("Account/loginn", "p1=pw&n1=" + admin).Headers.Location.OriginalString);
            Assert.Equal("/Account/Login", Post("Account/loginn", "p1=wrong&n1=" + customer).Headers.Location.OriginalString);
        }

        [Fact]
        public void RoleTakesUserOnceAndMissingRoleFails()
        {
            string role = Unique("role");
            Post("Account/Role", "RoleName=" + role);
            Assert.Equal(HttpStatusCode.OK, Post("Account/UserRole", "UserName=ann&RoleName=" + role).StatusCode);
            // Assigning the same user to the same role again, or to a role never created, must end
            // in a server error.
            Assert.Equal(HttpStatusCode.InternalServerError, Post("Account/UserRole", "UserName=ann&RoleName=" + role).StatusCode);
            Assert.Equal(HttpStatusCode.InternalServerError, Post("Account/UserRole", "UserName=ann&RoleName=x" + role).StatusCode);
        }

        [Fact]
        public void UpdateProductChangesFields()
        {
            string name = Unique("Phone");
            int id = Add(name, "HTC");
            Assert.Contains("value=\"" + name + "\"", Get("Admin/Update1?PId=" + id));
            // The file field is sent as a plain name, and the listing then shows that name as the
            // image source.
            Post("Admin/Update_Product/" + id, "quan=9&price=99&category=Galaxy&file=x.gif&uname=" + name + "x");
            Assert.Contains("<td>" + id + "</td><td>" + name + "x</td><td>Galaxy</td><td>9</td><td>99</td><td><img src=\"/Uploads/images/x.gif\"", Get("Admin/ViewAll"));
        }

        [Fact]
        public void DeleteRemovesProduct()
        {
            string first = Unique("Phone"), second = Unique("Phone");
            // Both the form post and the GET route with the id in the path must delete.
            Post("Admin/Delete1", "ID=" + Add(first, "HTC"));
            client.GetAsync("Admin/Delete_prod/" + Add(second, "HTC")).Wait();
            string page = Get("Admin/ViewAll");
            Assert.DoesNotContain(first, page);
            Assert.DoesNotContain(second, page);
        }
    }
}
