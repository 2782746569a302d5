<%@ Page Title="Offers" Language="C#" AutoEventWireup="true" CodeBehind="Product/ShowProduct.aspx.cs" Inherits="GroceryStore.Product.ShowProduct" %>
<%@ Register Src="~/Cart/BasketOffer.ascx" TagPrefix="uc" TagName="BasketOffer" %>
<!DOCTYPE html>
<html>
<head><title>Offers</title></head>
<body>
<form id="form1" runat="server">
    <ul>
        <li><a id="A3" runat="server" href="~/Default.aspx">Home</a></li>
        <li id="loggedinLI" runat="server" visible="false"><span id="lblUserName1" runat="server"></span> <a href="Logout.aspx">Logout</a></li>
        <li id="lisignup" runat="server"><a href="Customer/UserRegister.aspx">Sign up</a></li>
    </ul>
    <div id="Subscriptonalert" runat="server"></div>
    <uc:BasketOffer ID="Basket1" runat="server" />
</form>
</body>
</html>
