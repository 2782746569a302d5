<%@ Page Title="Search" Language="C#" MasterPageFile="~/Product/Masterpage.Master" AutoEventWireup="true" CodeBehind="Product/Search.aspx.cs" Inherits="GroceryStore.Product.Search" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ListView ID="listViewSearch" runat="server">
        <LayoutTemplate><ul><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate>
        <ItemTemplate><li><img src='<%# Eval("txtImage1_Url") %>' alt="" width="80" /> <%# Eval("ProductName") %> (<%# Eval("Manufacturer") %>) Rs.<%# Eval("selling_Price") %>
                <button type="button" data-id='<%# Eval("ProductId") %>' data-name="<%# Eval("ProductName") %>" data-price='<%# Eval("selling_Price") %>' onclick="addProduct(this)">Add to cart</button></li></ItemTemplate>
    </asp:ListView>
</asp:Content>
