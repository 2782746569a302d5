<%@ Page Title="Plan payment" Language="C#" MasterPageFile="~/Vendor/VendorMaster.Master" AutoEventWireup="true" CodeBehind="ConfirmPlan.aspx.cs" Inherits="GroceryStore.Vendor.ConfirmPlan" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Plan payment</h2>
    <p><asp:Label ID="lblmsg" runat="server"></asp:Label></p>
    <p>Status: <asp:Label ID="lblstatus" runat="server"></asp:Label></p>
    <p>Date: <asp:Label ID="lblOrderDate" runat="server"></asp:Label></p>
    <p>Amount: <asp:Label ID="Amount" runat="server"></asp:Label></p>
    <p>Contact: <asp:Label ID="lblContact" runat="server"></asp:Label></p>
    <p>Bank: <asp:Label ID="lblbank" runat="server"></asp:Label></p>
</asp:Content>
