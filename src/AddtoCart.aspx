<%@ Page Title="Cart" Language="C#" AutoEventWireup="true" CodeBehind="AddtoCart.aspx.cs" Inherits="GroceryStore.AddtoCart" %>
<!DOCTYPE html>
<html>
<head><title>Cart</title></head>
<body></body>
</html>
