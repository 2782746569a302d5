<%@ Page Title="Sign In" Language="C#" AutoEventWireup="true" CodeBehind="CustomerLogin.aspx.cs" Inherits="GroceryStore.CustomerLogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sign In</title>
</head>
<body>
    <a id="A1" runat="server" href="~/Default.aspx">Home</a>
    <form id="loginCustomerForm" runat="server">
        <h2>Sign In</h2>
        <asp:LinkButton ID="LinkButton1" runat="server" Text="Sign in with Facebook" OnClick="LinkButton1_Click" /><br />
        <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/Customer/UserRegister.aspx" Text="New customer? Sign up" />
    </form>
</body>
</html>
