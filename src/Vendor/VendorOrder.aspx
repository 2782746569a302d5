<%@ Page Title="Orders" Language="C#" MasterPageFile="~/Vendor/VendorMaster.Master" AutoEventWireup="true" CodeBehind="VendorOrder.aspx.cs" Inherits="GroceryStore.Vendor.VendorOrder" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Orders</h2>
    <asp:GridView ID="GVOrder" runat="server" AutoGenerateColumns="false" DataKeyNames="OrderId" OnRowDataBound="OnRowDataBound" EmptyDataText="No orders">
        <Columns>
            <asp:BoundField DataField="OrderId" HeaderText="Order" />
            <asp:BoundField DataField="Order_Date" HeaderText="Date" />
            <asp:BoundField DataField="Basket_Product" HeaderText="Products / Basket" />
            <asp:BoundField DataField="Order_Total" HeaderText="Amount" />
            <asp:BoundField DataField="Order_Status" HeaderText="Status" />
            <asp:TemplateField HeaderText="Details">
                <ItemTemplate><asp:GridView ID="GVOrder_Details" runat="server" AutoGenerateColumns="true"></asp:GridView></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <h3>Sold items</h3>
    <asp:GridView ID="GVBasket" runat="server" AutoGenerateColumns="false" EmptyDataText="No sold items">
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
