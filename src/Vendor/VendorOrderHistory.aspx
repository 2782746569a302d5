<%@ Page Title="Order history" Language="C#" MasterPageFile="~/Vendor/VendorMaster.Master" AutoEventWireup="true" CodeBehind="VendorOrderHistory.aspx.cs" Inherits="GroceryStore.Vendor.VendorOrderHistory" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Order history</h2>
    <asp:GridView ID="GVOrderHistory" runat="server" AutoGenerateColumns="true" EmptyDataText="No orders"></asp:GridView>
</asp:Content>
