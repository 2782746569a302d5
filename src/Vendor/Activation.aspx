<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Activation.aspx.cs" Inherits="GroceryStore.Vendor.Activation" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Seller account activation</title></head>
<body>
    <h2>Seller account activation</h2>
    <p><asp:Label ID="lblerror" runat="server"></asp:Label></p>
    <p><a href="VendorLogin.aspx">Sign in</a></p>
</body>
</html>
