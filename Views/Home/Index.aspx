<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<h2><%: ViewBag.Message %></h2>
<p><a href="<%: Url.Action("Northwind") %>">Northwind</a> <a href="<%: Url.Action("About") %>">About</a></p>
