<%@ Page Title="Manage baskets" Language="C#" MasterPageFile="~/Vendor/VendorMaster.Master" AutoEventWireup="true" CodeBehind="ManageBasket.aspx.cs" Inherits="GroceryStore.Vendor.ManageBasket" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Manage baskets</h2>
</asp:Content>
