<%@ Page Title="Sub Category" Language="C#" MasterPageFile="~/Product/Masterpage.Master" AutoEventWireup="true" CodeBehind="Product/SubCategory.aspx.cs" Inherits="GroceryStore.Product.SubCategory" %>
<%@ Register Src="~/menu.ascx" TagPrefix="uc" TagName="menu" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:menu ID="Menu1" runat="server" />
    Price:
    <asp:BulletedList ID="blPriceRange" runat="server" DisplayMode="LinkButton" OnClick="blPriceRange_Click">
        <asp:ListItem>Less than Rs.50</asp:ListItem>
        <asp:ListItem>Rs.50 to Rs.100</asp:ListItem>
        <asp:ListItem>Rs.100 to Rs.200</asp:ListItem>
        <asp:ListItem>Rs.200 to Rs.500</asp:ListItem>
        <asp:ListItem>Rs.500 to Rs.10000</asp:ListItem>
    </asp:BulletedList>
    Brand:
    <asp:RadioButtonList ID="RDListSB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="RDListSB_SelectedIndexChanged"></asp:RadioButtonList>
    <asp:Button ID="Resetbtn" runat="server" Text="All brands" OnClick="Resetbtn_Click" />
    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    <asp:ListView ID="listViewSubCategory" runat="server">
        <LayoutTemplate><ul><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate>
        <ItemTemplate><li><img src='<%# FormatImageUrl(Eval("txtImage1_Url").ToString()) %>' alt="" width="80" /> <%# Eval("ProductName") %> (<%# Eval("Manufacturer") %>) Rs.<%# Eval("selling_Price") %>
                <button type="button" data-id='<%# Eval("ProductId") %>' data-name="<%# Eval("ProductName") %>" data-price='<%# Eval("selling_Price") %>' onclick="addProduct(this)">Add to cart</button></li></ItemTemplate>
    </asp:ListView>
</asp:Content>
