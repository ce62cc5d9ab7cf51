<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<Domain.IContact>" %>
<!DOCTYPE html>
<html>
<head><title>Contact</title></head>
<body>
    <% if (Model != null) { %>
    <p>Contact <%: Model.Id %>: <%: Model.Name %>, <%: Model.Email %></p>
    <% } %>
    <%: Html.ValidationSummary() %>
    <form action="<%: Url.Content("~/Contact") %>" method="post">
    <p>Id <%: Html.TextBoxFor(m => m.Id) %></p>
    <p>Name <%: Html.TextBoxFor(m => m.Name) %></p>
    <p>Email <%: Html.TextBoxFor(m => m.Email) %></p>
    <p><input type="submit" value="Save" /></p>
    </form>
</body>
</html>
