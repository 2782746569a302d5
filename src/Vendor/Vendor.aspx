<%@ Page Title="Seller dashboard" Language="C#" MasterPageFile="~/Vendor/VendorMaster.Master" AutoEventWireup="true" CodeBehind="Vendor.aspx.cs" Inherits="GroceryStore.Vendor.Vendor" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Seller dashboard</h2>
    <div id="Subscriptonalert" runat="server"></div>
    <asp:Button ID="btnDownload" runat="server" Text="Download template" OnClick="btnDownload_Click" />
</asp:Content>
