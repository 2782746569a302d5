<%@ Page Title="Export Products" Language="C#" AutoEventWireup="true" CodeBehind="ExportDataExcel.aspx.cs" Inherits="GroceryStore.Admin.ExportDataExcel" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Export Products</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Export Products to Excel</h2>
        <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="ExportExcel" />
        <p><a href="HomeAdmin.aspx">Admin Home</a></p>
    </form>
</body>
</html>
