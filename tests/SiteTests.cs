/*
 * Exercises the running site over HTTP by fetching JSON lists or posting grid transactions, then
 * checking the rows returned. Each post sends its transactions in the ig_transactions form field
 * and reads back the list the editing action ends on, so the test sees the table after its
 * changes. xUnit builds a new class instance for each test, so the constructor's reload runs
 * before every test, and no test depends on another's edits.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using IgGridGrudDemo.Models;
using IgMashupDataSourceDemo.Controllers;
using Microsoft.EntityFrameworkCore;
using Xunit;

// Runs against the site that `./run.sh test` serves, after loading the seed rows again.
public class SiteTests
{
    public SiteTests()
    {
        // The relative path climbs from the test output folder to the project root. The fixed
        // names, counts and prices asserted below depend on the rows this script leaves.
        new NorthwindEntities().Database.ExecuteSqlRaw(System.IO.File.ReadAllText("../../../../northwind.sql"));
    }

    const string Site = "http://127.0.0.1:8080/";

    static string Get(string path) => new WebClient().DownloadString(Site + path);

    // Posts the grid's transactions as ig_transactions and follows the redirect to the list.
    static List<T> Post<T>(string path, string transactions)
    {
        // Transactions are written with single quotes so they fit inside C# strings, and every
        // single quote is turned into a double quote to make valid JSON. As a result, values
        // cannot contain apostrophes.
        var form = new NameValueCollection { { "ig_transactions", transactions.Replace('\'', '"') } };
        // The response bytes are decoded as UTF-8 before being deserialized into a list of T.
        return Json<T>(Encoding.UTF8.GetString(new WebClient().UploadValues(Site + path, form)));
    }

    static List<T> Json<T>(string json) => new JavaScriptSerializer().Deserialize<List<T>>(json);

    [Fact]
    public void CustomersListAnswersTheCustomers()
    {
        var customers = Json<Customer>(Get("Home/CustomersList"));
        Assert.Equal(new[] { "ALFKI", "ANATR", "AROUT" }, customers.Select(c => c.CustomerID));
        Assert.Equal("Maria Anders", customers[0].ContactName);
    }

    [Fact]
    public void ProductListAnswersTheProducts()
    {
        var products = Json<Product>(Get("Home/ProductList"));
        Assert.Equal(new[] { "Chai", "Chang", "Aniseed Syrup" }, products.Select(p => p.ProductName));
        Assert.Equal(19m, products[1].UnitPrice);
    }

    [Fact]
    public void EditingCustomersSavesAnUpdateAnAddAndADelete()
    {
        var customers = Post<Customer>("Home/EditingCustomers", "[{'type':'row','rowId':'ALFKI','row':{'CompanyName':'Alfreds'}}," +
            "{'type':'newrow','row':{'CompanyName':'New Co'}},{'type':'deleterow','rowId':'AROUT'}]");
        // Sorting the joined names makes the check independent of the random key given to the new
        // customer. The added row has no contact, hence the trailing space after New Co.
        Assert.Equal(new[] { "Alfreds Maria Anders", "Ana Trujillo Emparedados y helados Ana Trujillo", "New Co " },
            customers.Select(c => c.CompanyName + " " + c.ContactName).OrderBy(n => n));
        // The new customer's key comes from the column default, so only its length of five can be
        // checked.
        Assert.Equal(5, customers.Single(c => c.CompanyName == "New Co").CustomerID.Length);
    }

    [Fact]
    public void EditingSaveChangesSavesAnUpdateAnAddAndADelete()
    {
        var products = Post<Product>("Home/EditingSaveChanges", "[{'type':'row','rowId':'Chai','row':{'UnitPrice':'18.5'}}," +
            "{'type':'newrow','row':{'ProductName':'Tofu','UnitsInStock':'35','UnitsOnOrder':'5'}},{'type':'deleterow','rowId':'Chang'}]");
        // The format 0.# prints 18.5 as 18.5 and 10.00 as 10. The new product's null price prints
        // as empty, giving the double space in "Tofu  35".
        Assert.Equal(new[] { "Chai 18.5 39", "Aniseed Syrup 10 13", "Tofu  35" }, products.Select(p => $"{p.ProductName} {p.UnitPrice:0.#} {p.UnitsInStock}"));
        Assert.Equal(5, products[2].UnitsOnOrder);
    }

    [Fact]
    public void EditingSaveChangesSkipsANewProductWhoseNameExists()
    {
        // Three rows after posting only a duplicate name shows that the add was dropped.
        Assert.Equal(3, Post<Product>("Home/EditingSaveChanges", "[{'type':'newrow','row':{'ProductName':'Chang'}}]").Count);
    }

    [Fact]
    public void NorthwindPageJoinsEachGridToItsActions()
    {
        var page = Get("Home/Northwind");
        // Each script call ties a grid to its list action, its editing action and the field that
        // serves as rowId in its transactions.
        Assert.Contains("grid(customers, '/Home/CustomersList', '/Home/EditingCustomers', 'CustomerID');", page);
        Assert.Contains("grid(products, '/Home/ProductList', '/Home/EditingSaveChanges', 'ProductName');", page);
    }

    /// <summary>
    /// Only the fields the test reads are declared; the serializer ignores any other JSON members.
    /// </summary>
    class Movie
    {
        public string Id;
        public List<Fan> Fans;
    }

    [Fact]
    public void MashupAnswersTenMoviesWithRandomFans()
    {
        var movies = Json<Movie>(Get("Mashup/Index"));
        Assert.Equal(new[] { "13aly", "13bLK", "13dk1", "13fhu", "13g2R", "13kaI", "13kbf", "13kbn", "13kc3", "13kcD" }, movies.Select(m => m.Id));
        // Fan counts, initials and ratings are random, so they are checked only by range and
        // pattern.
        Assert.All(movies, m => Assert.InRange(m.Fans.Count, 0, 4));
        Assert.All(movies.SelectMany(m => m.Fans), f => Assert.Matches("^[a-z]$", f.Initial));
        Assert.All(movies.SelectMany(m => m.Fans), f => Assert.InRange(f.personalRating, 0, 9));
    }
}
