<%@ Page Title="Order history" Language="C#" MasterPageFile="~/Vendor/VendorMaster.Master" AutoEventWireup="true" CodeBehind="VendorOrderHistory.aspx.cs" Inherits="GroceryStore.Vendor.VendorOrderHistory" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Order history</h2>
    <asp:GridView ID="GVOrderHistory" runat="server" AutoGenerateColumns="false" EmptyDataText="No orders">
        <Columns>
            <asp:BoundField DataField="OrderId" HeaderText="Order" />
            <asp:BoundField DataField="Order_Date" HeaderText="Date" />
            <asp:BoundField DataField="Basket_Product" HeaderText="Products / Basket" />
            <asp:BoundField DataField="ItemId" HeaderText="Product / Basket Id" />
            <asp:BoundField DataField="ItemName" HeaderText="Name" />
            <asp:BoundField DataField="Quantity" HeaderText="Quantity" />
            <asp:BoundField DataField="Selling_Price" HeaderText="Price" />
            <asp:BoundField DataField="Order_Status" HeaderText="Status" />
        </Columns>
    </asp:GridView>
</asp:Content>
