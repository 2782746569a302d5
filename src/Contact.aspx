<%@ Page Title="Contact Us" Language="C#" MasterPageFile="~/Site.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h1>Contact Us</h1>
</asp:Content>
