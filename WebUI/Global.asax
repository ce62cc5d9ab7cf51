<%@ Application Language="C#" Inherits="WebUI.MvcApplication" %>
