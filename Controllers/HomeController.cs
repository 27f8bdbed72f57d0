/*
 * Handles the customer and product grids of a Northwind demo built on Infragistics grid helpers.
 * Two list actions return the full customer or product list as the view model. Two editing actions
 * read the grid's pending edits from the posted "ig_transactions" form field and apply each one to
 * a NorthwindEntities context. They save once and then redirect to the matching list action. Each
 * editing action creates and disposes its own context, so no state is shared between requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Infragistics.Web.Mvc;
using IgGridGrudDemo.Models;
using System.Data;

namespace IgGridGrudDemo.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// The model is the whole customer list from NorthwindEntities, and the
        /// GridDataSourceAction attribute marks this action as the grid's data source.
        /// </summary>
        [GridDataSourceAction]
        public ActionResult CustomersList()
        {
            return View(NorthwindEntities.GetCustomerList());
        }
        [GridDataSourceAction]
        public ActionResult ProductList()
        {
            return View(NorthwindEntities.GetProductList());
        }

        public ActionResult Index()
        {
            ViewBag.Message = "Welcome to ASP.NET MVC!";

            return View();
        }

        public ActionResult Northwind()
        { 
            return View();
        }

        public ActionResult About()
        {
            return View();
        }

        /// <summary>
        /// Applies a batch of grid edits to customers: updates, inserts and deletes are staged on
        /// one context and committed together at the end.
        /// </summary>
        public ActionResult EditingCustomers()
        {
            using NorthwindEntities context = new NorthwindEntities();
            var customers = context.Customer;
            ViewData["GenerateCompactJSONResponse"] = false;
            GridModel gridModel = new GridModel();
            // LoadTransactions turns the posted JSON string into typed transactions, each with a
            // type, a rowId and a row of new values.
            List<Transaction<Customer>> customerTransactions = gridModel.LoadTransactions<Customer>(HttpContext.Request.Form["ig_transactions"]);
            foreach (Transaction<Customer> item in customerTransactions)
            {
                // Only "row", "newrow" and "deleterow" are handled. Any other transaction type
                // falls through the switch and changes nothing.
                switch (item.type)
                {
                    case "row":
                        // For customers the grid's rowId is the CustomerID.
                        String customerId = item.rowId;
                        // Single throws if no customer or more than one customer matches, which
                        // ends the request before SaveChanges runs, so none of the batch is saved.
                        var customer = (from p in context.Customer
                                        where p.CustomerID == customerId
                                        select p).Single();
                        // A null value means the grid left that column unchanged, so only non-null
                        // fields overwrite stored values. A column therefore can't be set to null
                        // through this path.
                        if (item.row.CompanyName != null) {
                            customer.CompanyName = item.row.CompanyName;
                        }
                        if (item.row.ContactTitle != null)
                        {
                            customer.ContactTitle = item.row.ContactTitle;
                        }
                        if (item.row.ContactName != null)
                        {
                            customer.ContactName = item.row.ContactName;
                        }
                        if (item.row.Country != null)
                        {
                            customer.Country = item.row.Country;
                        }
                        break;
                    case "newrow":
                        // Only these four columns are copied from the grid row into the new
                        // customer.
                        var newCustomer = new Customer
                        {
                            CompanyName = item.row.CompanyName,
                            ContactTitle = item.row.ContactTitle,
                            ContactName = item.row.ContactName,
                            Country = item.row.Country,
                        };
                        context.Customer.Add(newCustomer);
                        break;

                    case "deleterow":
                        String id = item.rowId;
                        // SingleOrDefault lets a delete for an already missing customer pass as a
                        // no-op instead of throwing.
                        var deleteCustomer = (from p in context.Customer
                                        where p.CustomerID == id
                                        select p).SingleOrDefault();
                        if (deleteCustomer != null) {
                            context.Customer.Remove(deleteCustomer);
                        }
                        break;
                }
            }
            // One SaveChanges for the whole batch: if any earlier step throws, none of the edits
            // are persisted.
            context.SaveChanges();
            return RedirectToAction("CustomersList", customers);
        }

        /// <summary>
        /// Does the same as EditingCustomers for products, but it matches products by name and
        /// skips inserts whose name already exists.
        /// </summary>
        public ActionResult EditingSaveChanges()
        {
            using NorthwindEntities context = new NorthwindEntities();
            var products = context.Product;
            ViewData["GenerateCompactJSONResponse"] = false;
            GridModel gridModel = new GridModel();
            List<Transaction<Product>> productTransactions = gridModel.LoadTransactions<Product>(HttpContext.Request.Form["ig_transactions"]);
            foreach (Transaction<Product> item in productTransactions)
            {
                switch (item.type)
                {
                    case "row":
                        // Here the rowId is matched against ProductName, not a numeric id.
                        String productName = item.rowId;
                        var updateProduct = (from p in context.Product
                                             where p.ProductName == productName
                                             select p).Single();
                        // This uses the same null-means-unchanged rule. For example, a row
                        // carrying only UnitPrice = 20 changes just the price, and a non-null
                        // ProductName renames the product found by the old name.
                        if (item.row.ProductName != null)
                        {
                            updateProduct.ProductName = item.row.ProductName;
                        }
                        if (item.row.QuantityPerUnit != null)
                        {
                            updateProduct.QuantityPerUnit = item.row.QuantityPerUnit;
                        }
                        if (item.row.UnitPrice != null)
                        {
                            updateProduct.UnitPrice = item.row.UnitPrice;
                        }
                        if (item.row.UnitsInStock != null)
                        {
                            updateProduct.UnitsInStock = item.row.UnitsInStock;
                        }
                        if (item.row.UnitsOnOrder != null)
                        {
                            updateProduct.UnitsOnOrder = item.row.UnitsOnOrder;
                        }
                        break;
                    case "newrow":
                        // Unlike new customers, the product's ProductID is taken from the grid
                        // row.
                        var newProduct = new Product
                        {
                            ProductID = item.row.ProductID, 
                            ProductName = item.row.ProductName,
                            QuantityPerUnit = item.row.QuantityPerUnit,
                            UnitPrice = item.row.UnitPrice,
                            UnitsInStock = item.row.UnitsInStock,
                            UnitsOnOrder = item.row.UnitsOnOrder,
                    }   ;
                        // This is a duplicate-name guard. Adding "Chai" when a product with that
                        // name already exists drops the new row silently.
                        var check = context.Product
                            .Where(p => p.ProductName.Equals(newProduct.ProductName));
                        if (check.Count() == 0)
                        {
                            context.Product.Add(newProduct);
                        }
                        break;

                    case "deleterow":
                         String id = item.rowId;
                         // A delete whose name is not found is ignored.
                         var deleteProduct = (from p in context.Product
                                             where p.ProductName == id
                                             select p).SingleOrDefault();
                        if (deleteProduct != null) {
                            context.Product.Remove(deleteProduct);
                        }
                        break;
                }
            }
            context.SaveChanges();
            return RedirectToAction("ProductList", products);
        }

    }
}
