<%@ Page Title="Invite a Friend" Language="C#" AutoEventWireup="true" CodeBehind="Invite.aspx.cs" Inherits="GroceryStore.Invite" %>
<%@ Register Src="~/Cart/Login.ascx" TagPrefix="uc" TagName="Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Invite a Friend</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <a id="A1" runat="server" href="~/Default.aspx">Home</a>
        <span id="login2" runat="server"><uc:Login ID="LoginModel" runat="server" /></span>
        <span id="signup" runat="server"><a href="Customer/UserRegister.aspx">Sign up</a></span>
        <span id="logonHeader" runat="server" visible="false">Hello <span id="lblUserName" runat="server"></span></span>
        <h2>Invite a Friend</h2>
        <asp:Label ID="lblname" runat="server" Text="Your name" />
        <asp:TextBox ID="txtname" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtname" ErrorMessage="*" EnableClientScript="false" /><br />
        <asp:Label ID="lblEmail" runat="server" Text="Your e-mail" />
        <asp:TextBox ID="txtemail" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtemail" ErrorMessage="*" EnableClientScript="false" /><br />
        <asp:Label ID="lblFriendName" runat="server" Text="Friend's name" />
        <asp:TextBox ID="txtFriendName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtFriendName" ErrorMessage="*" EnableClientScript="false" /><br />
        <asp:Label ID="lblFriendEmail" runat="server" Text="Friend's e-mail" />
        <asp:TextBox ID="txtFriendEmail" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtFriendEmail" ErrorMessage="*" EnableClientScript="false" /><br />
        <asp:Label ID="lblPersnolMessage" runat="server" Text="Personal message" /><br />
        <textarea id="txtarea" runat="server" rows="4" cols="40"></textarea>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtarea" ErrorMessage="*" EnableClientScript="false" /><br />
        <asp:Button ID="btnContinue" runat="server" Text="Send Invitation" OnClick="btnContinue_Click" />
        <asp:Button ID="btnCancle" runat="server" Text="Cancel" OnClick="btnCancle_Click" CausesValidation="false" />
    </form>
</body>
</html>
