<%@ Page Title="Admin Login" Language="C#" AutoEventWireup="true" CodeBehind="SuperLogin.aspx.cs" Inherits="GroceryStore.Admin.SuperLogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Admin Login</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Admin Login</h2>
        <p>Login Id: <asp:TextBox ID="txtLoginId" runat="server" /></p>
        <p>Password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" />
        <asp:Label ID="lblMessage" runat="server" ForeColor="Red" />
    </form>
</body>
</html>
