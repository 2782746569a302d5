<%@ Page Title="GroceryStore" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="GroceryStore._Default" %>
<%@ Register Src="~/menu.ascx" TagPrefix="uc" TagName="menu" %>
<%@ Register Src="~/Cart/BasketOffer.ascx" TagPrefix="uc" TagName="BasketOffer" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <uc:menu ID="Menu1" runat="server" />
    <uc:BasketOffer ID="Basket1" runat="server" />
</asp:Content>
