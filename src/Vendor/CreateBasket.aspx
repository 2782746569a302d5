<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CreateBasket.aspx.cs" Inherits="GroceryStore.Vendor.CreateBasket" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Basket</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
