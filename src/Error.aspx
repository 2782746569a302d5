<%@ Page Title="Error" Language="C#" AutoEventWireup="true" CodeBehind="Error.aspx.cs" Inherits="GroceryStore.Error" %>
<!DOCTYPE html>
<html>
<head><title>Error</title></head>
<body>
<form id="form1" runat="server">
    <h1>Error</h1>
    <p><asp:Label ID="lblerror" runat="server"></asp:Label></p>
    <a id="A1" runat="server" href="~/Default.aspx">Home</a>
</form>
</body>
</html>
