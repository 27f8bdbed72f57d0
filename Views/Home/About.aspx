<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<h2>About</h2>
<p>Grids of the Northwind customers and products, and the movies' fan data.</p>
