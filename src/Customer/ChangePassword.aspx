<%@ Page Title="Change Password" Language="C#" MasterPageFile="~/Customer/Customer.Master" AutoEventWireup="true" CodeBehind="ChangePassword.aspx.cs" Inherits="GroceryStore.Customer.ChangePassword" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Change Password</h2>
    <div id="msgDiv" runat="server" visible="false"><asp:Label ID="lblMSG" runat="server" /></div>
    Old password <asp:TextBox ID="txtold" runat="server" TextMode="Password" /><br />
    New password <asp:TextBox ID="txtNewPwd" runat="server" TextMode="Password" /><br />
    <asp:Button ID="btnchangePwd" runat="server" Text="Change Password" OnClick="btnchangePwd_Click" />
</asp:Content>
