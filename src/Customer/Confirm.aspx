<%@ Page Title="Payment" Language="C#" MasterPageFile="~/Customer/Customer.Master" AutoEventWireup="true" CodeBehind="Confirm.aspx.cs" Inherits="GroceryStore.Customer.ConfirmOrder" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Payment</h2>
    <asp:Literal ID="Literal1" runat="server" />
</asp:Content>
