<%@ Application Inherits="OnlineElectronicsShopping.MvcApplication" Language="C#" %>
