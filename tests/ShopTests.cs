using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace OnlineElectronicsShopping.Tests
{
    // Talks HTTP to the site that ./start runs.
    public class ShopTests
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };

        static string Unique(string name)
        {
            return name + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        static string Get(string url)
        {
            return client.GetStringAsync(url).Result;
        }

        static HttpResponseMessage Post(string url, params string[] fields)
        {
            var form = new Dictionary<string, string>();
            for (int i = 0; i < fields.Length; i += 2)
            {
                form[fields[i]] = fields[i + 1];
            }
            return client.PostAsync(url, new FormUrlEncodedContent(form)).Result;
        }

        static string Location(HttpResponseMessage response)
        {
            return response.Headers.Location.OriginalString;
        }

        // Adds a product with an image named after it, as Admin/ADD does, and returns its id from ViewAll.
        static int Add(string name, string category)
        {
            var form = new MultipartFormDataContent();
            form.Add(new StringContent(name), "N1");
            form.Add(new StringContent("5"), "Q1");
            form.Add(new StringContent("250"), "A1");
            form.Add(new StringContent(category), "category");
            form.Add(new ByteArrayContent(new byte[] { 71, 73, 70 }), "file", name + ".gif");
            Assert.Equal(HttpStatusCode.Found, client.PostAsync("Admin/ADD1", form).Result.StatusCode);
            return int.Parse(Regex.Match(Get("Admin/ViewAll"), "<td>(\\d+)</td><td>" + name + "</td>").Groups[1].Value);
        }

        [Fact]
        public void AddedProductShowsOnHome()
        {
            string name = Unique("Phone");
            int id = Add(name, "HTC");
            Assert.Contains("<a href=\"/Home/details/" + id + "\">" + name + "</a>", Get(""));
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
            foreach (var url in new[] { "Home/CatIndex", "Home/About", "Home/Contact", "Cart", "Cart/shoppingcart", "Cart/checkout", "Account", "Account/Login", "Account/Signup", "Account/Role" })
            {
                Assert.Equal(HttpStatusCode.OK, client.GetAsync(url).Result.StatusCode);
            }
        }

        [Fact]
        public void CheckUserNameFindsSignedUpEmail()
        {
            string email = Unique("ann") + "@example.org";
            Post("Account/Signup1", "uname", "ann", "password", "pw", "email", email, "calender", "2000-01-01", "gen", "Female");
            Assert.Equal("true", Get("Account/CheckUserName?email=" + email));
            Assert.Equal("false", Get("Account/CheckUserName?email=x" + email));
        }

        [Fact]
        public void LoginSendsCustomerAdminAndWrongPassword()
        {
            string customer = Unique("ann"), admin = Unique("boss");
            Post("Account/Signup1", "uname", customer, "password", "pw", "email", customer, "calender", "", "gen", "");
            Process.Start("sqlite3", new[] { "../../../../src/App_Data/E_Shop.sqlite", ".param set :n " + admin, ".param set :p pw", "INSERT INTO Admins (Name, Password) VALUES (:n, :p)" }).WaitForExit();
            Assert.Equal("/Account", Location(Post("Account/loginn", "n1", customer, "p1", "pw")));
            Assert.Equal("/Admin", Location(Post("Account/loginn", "n1", admin, "p1", "pw")));
            Assert.Equal("/Account/Login", Location(Post("Account/loginn", "n1", customer, "p1", "wrong")));
        }

        [Fact]
        public void RoleTakesUserOnceAndMissingRoleFails()
        {
            string role = Unique("role");
            Assert.Equal(HttpStatusCode.OK, Post("Account/Role", "RoleName", role).StatusCode);
            Assert.Equal(HttpStatusCode.OK, Post("Account/UserRole", "UserName", "ann", "RoleName", role).StatusCode);
            Assert.Equal(HttpStatusCode.InternalServerError, Post("Account/UserRole", "UserName", "ann", "RoleName", role).StatusCode);
            Assert.Equal(HttpStatusCode.InternalServerError, Post("Account/UserRole", "UserName", "ann", "RoleName", Unique("none")).StatusCode);
        }
    }
}
