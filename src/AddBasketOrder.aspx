<%@ Page Title="Basket order" Language="C#" AutoEventWireup="true" CodeBehind="AddBasketOrder.aspx.cs" Inherits="GroceryStore.AddBasketOrder" %>
<!DOCTYPE html>
<html>
<head><title>Basket order</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
