<%@ Page Title="Logout" Language="C#" AutoEventWireup="true" CodeBehind="Logout.aspx.cs" Inherits="GroceryStore.Logout" %>
<!DOCTYPE html>
<html>
<head><title>Logout</title></head>
<body>
<form id="form1" runat="server">
    <ul>
        <li><a id="A1" runat="server" href="~/Default.aspx">Home</a></li>
        <li id="loggedinLI" runat="server" visible="false"><span id="lblUserName1" runat="server"></span></li>
        <li id="lisignup" runat="server"><a href="Customer/UserRegister.aspx">Sign up</a></li>
    </ul>
    <h1>Logout</h1>
</form>
</body>
</html>
