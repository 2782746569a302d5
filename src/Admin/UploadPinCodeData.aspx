<%@ Page Title="Upload Pincode Data" Language="C#" AutoEventWireup="true" CodeBehind="UploadPinCodeData.aspx.cs" Inherits="GroceryStore.Admin.UploadPinCodeData" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Upload Pincode Data</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <h2>Upload Pincode Data</h2>
        <asp:Panel ID="Panel1" runat="server">
            Excel file (Sheet1): <asp:FileUpload ID="bulkuploadPincodeexcel" runat="server" />
            <asp:Button ID="btnuploadPincodeExcel" runat="server" Text="Upload" OnClick="btnuploadPincodeExcel_Click" />
            <asp:Label ID="lblMessage" runat="server" />
        </asp:Panel>
        <p><a href="HomeAdmin.aspx">Admin Home</a></p>
    </form>
</body>
</html>
