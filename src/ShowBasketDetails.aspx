<%@ Page Title="Basket Offer" Language="C#" MasterPageFile="~/Basket.Master" AutoEventWireup="true" CodeBehind="ShowBasketDetails.aspx.cs" Inherits="GroceryStore.ShowBasketDetails" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ListView ID="ListView1" runat="server">
        <LayoutTemplate><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></LayoutTemplate>
        <ItemTemplate>
            <h1><%# Eval("BasketName") %></h1>
            Total Rs.<%# Eval("Basket_Total") %>, discount Rs.<%# Eval("Basket_Discount") %>, offer price Rs.<%# Eval("Offer_Price") %>
            <button type="button" data-id='<%# Eval("BasketId") %>' data-name="<%# Eval("BasketName") %>" data-price='<%# Eval("Offer_Price") %>' onclick="addBasket(this)">Add to cart</button>
        </ItemTemplate>
    </asp:ListView>
    <asp:ListView ID="ListViewBasketDetails" runat="server">
        <LayoutTemplate><ul><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate>
        <ItemTemplate><li><%# Eval("ProductName") %> x <%# Eval("Quantity") %> Rs.<%# Eval("Selling_Price") %></li></ItemTemplate>
    </asp:ListView>
</asp:Content>
