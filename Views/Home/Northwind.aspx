<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<h2>Northwind</h2>
<h3>Customers</h3>
<div id="customers"></div>
<h3>Products</h3>
<div id="products"></div>
<script src="<%: Url.Content("~/stubs/grid.js") %>"></script>
<script>
grid(customers, '<%: Url.Action("CustomersList") %>', '<%: Url.Action("EditingCustomers") %>', 'CustomerID');
grid(products, '<%: Url.Action("ProductList") %>', '<%: Url.Action("EditingSaveChanges") %>', 'ProductName');
</script>
