<%@ Page Title="My Orders" Language="C#" MasterPageFile="~/Customer/Customer.Master" AutoEventWireup="true" CodeBehind="MyOrder.aspx.cs" Inherits="GroceryStore.Customer.MyOrder" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>My Orders</h2>
    <asp:GridView ID="GVOrders" runat="server" AutoGenerateColumns="false" DataKeyNames="OrderId" OnRowDataBound="OnRowDataBound" EmptyDataText="No orders yet.">
        <Columns>
            <asp:BoundField DataField="OrderId" HeaderText="Order" />
            <asp:BoundField DataField="Order_Date" HeaderText="Date" />
            <asp:BoundField DataField="Basket_Product" HeaderText="Type" />
            <asp:BoundField DataField="Order_Total" HeaderText="Amount" />
            <asp:BoundField DataField="Order_Status" HeaderText="Status" />
            <asp:TemplateField HeaderText="Details">
                <ItemTemplate>
                    <asp:GridView ID="GVOrder_Details" runat="server" AutoGenerateColumns="true" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
