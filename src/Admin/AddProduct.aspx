<%@ Page Title="Add Product" Language="C#" AutoEventWireup="true" CodeBehind="AddProduct.aspx.cs" Inherits="GroceryStore.Admin.AddProduct" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit.HTMLEditor" TagPrefix="HTMLEditor" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Add Product</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <ajaxToolkit:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
        <h2>Add Product</h2>
        <p>Category: <asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged" /></p>
        <p>Sub Category: <asp:DropDownList ID="ddlSubCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubCategory_SelectedIndexChanged" /></p>
        <p>Child Category: <asp:DropDownList ID="ddlChildCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlChildCategory_SelectedIndexChanged" /></p>
        <p>Product Name: <asp:TextBox ID="txtproductname" runat="server" />
            <asp:RequiredFieldValidator ID="rfvname" runat="server" ControlToValidate="txtproductname" ErrorMessage="Enter Product Name" ForeColor="Red" /></p>
        <p>Description:<br /><HTMLEditor:Editor ID="Editor1" runat="server" Rows="6" Columns="60" /></p>
        <p>Image: <asp:FileUpload ID="ImageUpload1" runat="server" /></p>
        <p>Manufacturer: <input type="text" id="txtmanufacturer" runat="server" />
            <asp:RequiredFieldValidator ID="rfvMaker" runat="server" ControlToValidate="txtmanufacturer" ErrorMessage="Enter Manufacturer" ForeColor="Red" /></p>
        <p>Model No: <input type="text" id="txtmodelno" runat="server" /></p>
        <p>MRP: <input type="text" id="txtMRP" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtMRP" ErrorMessage="Enter MRP" ForeColor="Red" /></p>
        <p>Comment: <textarea id="txtcomment" runat="server"></textarea></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p>Variant Name: <asp:DropDownList ID="ddlvarientname" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlvarientname_SelectedIndexChanged" />
                    Unit: <asp:DropDownList ID="ddlunit" runat="server" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p>Variant Value: <input type="text" id="txtcolor" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtcolor" ErrorMessage="Enter Variant Value" ForeColor="Red" /></p>
        <p><asp:CheckBox ID="chkStatus" runat="server" Text="Active" /></p>
        <p>Features Title: <input type="text" id="txtfeatitle" runat="server" /></p>
        <p>Features: <textarea id="txtarea" runat="server"></textarea></p>
        <asp:HiddenField ID="img" runat="server" />
        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <p><a href="HomeAdmin.aspx">Admin Home</a></p>
    </form>
</body>
</html>
