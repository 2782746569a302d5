<%@ Page Title="About Us" Language="C#" AutoEventWireup="true" CodeBehind="aboutus.aspx.cs" Inherits="GroceryStore.AboutUs" %>
<!DOCTYPE html>
<html>
<head><title>About Us</title></head>
<body>
<form id="form1" runat="server">
    <ul>
        <li><a id="A1" runat="server" href="~/Default.aspx">Home</a></li>
        <li id="lisignup" runat="server"><a href="Customer/UserRegister.aspx">Sign up</a></li>
    </ul>
    <h1>About Us</h1>
</form>
</body>
</html>
