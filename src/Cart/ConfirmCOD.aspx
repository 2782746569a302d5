<%@ Page Title="Order Confirmed" Language="C#" AutoEventWireup="true" CodeBehind="ConfirmCOD.aspx.cs" Inherits="GroceryStore.Cart.ConfirmCOD" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Order Confirmed</title>
</head>
<body>
    <form id="form1" runat="server">
        <a id="A3" runat="server" href="~/Default.aspx">Home</a> | Hello <span id="username" runat="server"></span>
        <h2 id="OrderAlert" runat="server">Thank you, your order has been placed. Pay cash on delivery.</h2>
        <div id="linksto" runat="server"><a href="../Customer/MyOrder.aspx">My Orders</a></div>
    </form>
</body>
</html>
