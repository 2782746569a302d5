<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="VendorLogin.aspx.cs" Inherits="GroceryStore.Vendor.VendorLogin" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Seller sign-in</title></head>
<body>
    <a id="A1" runat="server" href="~/">Home</a>
    <h2>Seller sign-in</h2>
    <form id="loginVenForm" runat="server">
        <p>E-mail: <input name="email" type="text" /></p>
        <p>Password: <input name="password" type="password" /></p>
        <asp:Button ID="btnlogin" runat="server" Text="Sign in" OnClick="btnlogin_Click" />
        <p><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="VendorRegistration.aspx">Register as a seller</asp:HyperLink></p>
    </form>
</body>
</html>
