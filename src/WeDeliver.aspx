<%@ Page Title="Where We Deliver" Language="C#" AutoEventWireup="true" CodeBehind="WeDeliver.aspx.cs" Inherits="GroceryStore.WeDeliver" %>
<!DOCTYPE html>
<html>
<head><title>Where We Deliver</title></head>
<body>
<form id="form1" runat="server">
    <ul>
        <li><a id="A1" runat="server" href="~/Default.aspx">Home</a></li>
        <li id="loginfromdeliver" runat="server"><a href="CustomerLogin.aspx">Sign in</a></li>
        <li id="loggedinLI" runat="server" visible="false"><span id="lblUserName" runat="server"></span> <a href="Logout.aspx">Logout</a></li>
        <li id="lisignup" runat="server"><a href="Customer/UserRegister.aspx">Sign up</a></li>
    </ul>
    <h1>Where We Deliver</h1>
</form>
</body>
</html>
