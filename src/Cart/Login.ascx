<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Login.ascx.cs" Inherits="GroceryStore.Cart.Login" %>
<asp:LinkButton ID="LinkButton1" runat="server" Text="Sign in with Facebook" OnClick="LinkButton1_Click" />
