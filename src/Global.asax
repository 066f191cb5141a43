<%@ Application Inherits="ProductDashboardMVC.MvcApplication" Language="C#" %>
