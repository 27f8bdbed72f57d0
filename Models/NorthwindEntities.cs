/*
 * Maps the Customer and Product tables through an Entity Framework Core context on PostgreSQL.
 * Static helpers each open a short-lived context and return a whole table sorted by its key.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace IgGridGrudDemo.Models
{
    public class Customer
    {
        public string CustomerID { get; set; }
        public string CompanyName { get; set; }
        public string ContactName { get; set; }
        public string ContactTitle { get; set; }
        public string Country { get; set; }
    }

    public class Product
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public string QuantityPerUnit { get; set; }
        public decimal? UnitPrice { get; set; }
        public int? UnitsInStock { get; set; }
        public int? UnitsOnOrder { get; set; }
    }

    public class NorthwindEntities : DbContext
    {
        public DbSet<Customer> Customer { get; set; }
        public DbSet<Product> Product { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder options)
        {
            // The connection string is read from the application config each time a context is
            // configured; if the NorthwindEntities entry is absent, the indexer returns null and
            // this line throws.
            options.UseNpgsql(ConfigurationManager.ConnectionStrings["NorthwindEntities"].ConnectionString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The key of a new customer comes from the column's default (northwind.sql).
            modelBuilder.Entity<Customer>().Property(c => c.CustomerID).HasDefaultValueSql("upper(substr(md5(random()::text), 1, 5))");
        }

        public static List<Customer> GetCustomerList()
        {
            using NorthwindEntities context = new NorthwindEntities();
            // Ordering by CustomerID fixes the row order, so the seed customers come back as
            // ALFKI, ANATR, AROUT.
            return context.Customer.OrderBy(c => c.CustomerID).ToList();
        }

        public static List<Product> GetProductList()
        {
            using NorthwindEntities context = new NorthwindEntities();
            // Rows are sorted by the numeric ProductID, not by name, which is why Chai, Chang,
            // Aniseed Syrup are not in alphabetical order.
            return context.Product.OrderBy(p => p.ProductID).ToList();
        }
    }
}
