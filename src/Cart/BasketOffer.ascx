<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="BasketOffer.ascx.cs" Inherits="GroceryStore.Cart.BasketOffer" %>
<asp:ListView ID="ListViewBasketOffer" runat="server">
    <LayoutTemplate><ul><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate>
    <ItemTemplate><li><a href='ShowBasketDetails.aspx?SolreLix=<%# Eval("BasketId") %>'><%# Eval("BasketName") %></a> Rs.<%# Eval("Offer_Price") %></li></ItemTemplate>
</asp:ListView>
