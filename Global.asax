<%@ Application Inherits="IgGridGrudDemo.MvcApplication" %>
