<%@ Page Title="Forgot Password" Language="C#" AutoEventWireup="true" CodeBehind="ForgetPassword.aspx.cs" Inherits="GroceryStore.Customer.ForgetPassword" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Forgot Password</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <a id="A1" runat="server" href="~/Default.aspx">Home</a>
        <span id="login2" runat="server"><a href="../CustomerLogin.aspx">Sign in</a></span> <span id="lisignup" runat="server"><a href="UserRegister.aspx">Sign up</a></span>
        <span id="loggedinLI" runat="server" visible="false"><span id="lblUserName1" runat="server"></span></span>
        <h2>Forgot Password</h2>
        E-mail <asp:TextBox ID="txtemail" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtemail" ErrorMessage="Enter your e-mail" EnableClientScript="false" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtemail" ErrorMessage="Enter a valid e-mail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" EnableClientScript="false" /><br />
        <asp:Button ID="btnSubmit" runat="server" Text="Send" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
