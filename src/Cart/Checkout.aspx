<%@ Page Title="Checkout" Language="C#" AutoEventWireup="true" CodeBehind="Checkout.aspx.cs" Inherits="GroceryStore.Cart.Checkout" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Checkout</title>
</head>
<body>
    <form id="form1" runat="server">
        <a href="../Default.aspx">Home</a>
        <h2>Your Cart</h2>
        <asp:GridView ID="GVCart" runat="server" AutoGenerateColumns="true" EmptyDataText="Your cart is empty." />
        Total: <asp:Label ID="lblTotal" runat="server" /><br />
        <asp:Button ID="btnAddress" runat="server" Text="Choose Delivery Address" OnClick="btnAddress_Click" />
    </form>
</body>
</html>
