<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="menu.ascx.cs" Inherits="GroceryStore.menu" %>
<asp:Repeater ID="rptCategories" runat="server" OnItemDataBound="Categories_ItemDataBound">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate>
        <li><a href='Category.aspx?id=<%# Eval("Pro_CatId") %>'><%# Eval("Pro_CategorytName") %></a>
            <ul><asp:Literal ID="ltrlSubMenu" runat="server"></asp:Literal></ul></li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
