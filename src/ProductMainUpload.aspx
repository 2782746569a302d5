<%@ Page Title="Product Upload" Language="C#" AutoEventWireup="true" CodeBehind="ProductMainUpload.aspx.cs" Inherits="GroceryStore.ProductMainUpload" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Product Upload</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <h2>Product Upload</h2>
        Excel file (.xls or .xlsx): <asp:FileUpload ID="FileUpload1" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Upload" OnClick="Upload" />
    </form>
</body>
</html>
