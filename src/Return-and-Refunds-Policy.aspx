<%@ Page Title="Return and Refunds Policy" Language="C#" MasterPageFile="~/Site.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h1>Return and Refunds Policy</h1>
</asp:Content>
