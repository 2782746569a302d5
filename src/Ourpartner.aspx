<%@ Page Title="Our Partners" Language="C#" AutoEventWireup="true" CodeBehind="Ourpartner.aspx.cs" Inherits="GroceryStore.OurPartnre" %>
<!DOCTYPE html>
<html>
<head><title>Our Partners</title></head>
<body>
<form id="form2" runat="server">
    <ul>
        <li><a id="A1" runat="server" href="~/Default.aspx">Home</a></li>
        <li id="lisignup" runat="server"><a href="Customer/UserRegister.aspx">Sign up</a></li>
    </ul>
    <h1>Our Partners</h1>
</form>
</body>
</html>
