<%@ Page Title="Bulk product upload" Language="C#" MasterPageFile="~/Vendor/VendorMaster.Master" AutoEventWireup="true" CodeBehind="VendorBulkProductUpload.aspx.cs" Inherits="GroceryStore.Vendor.VendorBulkProductUpload" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Bulk product upload</h2>
    <asp:Panel ID="Panel1" runat="server">
        Excel file (.xls, .xlsx, columns as in the template): <asp:FileUpload ID="fileupload" runat="server" />
        <asp:Button ID="btnuploadexcel" runat="server" Text="Upload" OnClick="Upload" />
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </asp:Panel>
</asp:Content>
