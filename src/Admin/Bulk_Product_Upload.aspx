<%@ Page Title="Bulk Product Upload" Language="C#" AutoEventWireup="true" CodeBehind="Bulk_Product_Upload.aspx.cs" Inherits="GroceryStore.Admin.BulkProductUpload" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Bulk Product Upload</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <h2>Bulk Product Upload</h2>
        <asp:Panel ID="Panel1" runat="server">
            Excel file (Sheet1): <asp:FileUpload ID="bulkuploadexcel" runat="server" />
            <asp:Button ID="btnuploadexcel" runat="server" Text="Upload" OnClick="btnuploadexcel_Click" />
            <asp:Label ID="lblMessage" runat="server" />
        </asp:Panel>
        <p><a href="HomeAdmin.aspx">Admin Home</a></p>
    </form>
</body>
</html>
