<%@ Page Title="Admin Home" Language="C#" AutoEventWireup="true" CodeBehind="HomeAdmin.aspx.cs" Inherits="GroceryStore.Admin.HomeAdmin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Admin Home</title>
</head>
<body>
    <h2>Admin Home</h2>
    <ul>
        <li><a href="AddCategory.aspx">Add Category</a></li>
        <li><a href="AddSubCategory.aspx">Add Sub Category</a></li>
        <li><a href="AddChildCategory.aspx">Add Child Category</a></li>
        <li><a href="AddProduct.aspx">Add Product</a></li>
        <li><a href="ManageProduct.aspx">Manage Product</a></li>
        <li><a href="CreatePlans.aspx">Create Plans</a></li>
        <li><a href="CreateCoupon.aspx">Create Coupon</a></li>
        <li><a href="ExportDataExcel.aspx">Export Products to Excel</a></li>
        <li><a href="Bulk_Product_Upload.aspx">Bulk Product Upload</a></li>
        <li><a href="../ProductMainUpload.aspx">Product Main Upload</a></li>
        <li><a href="UploadPinCodeData.aspx">Upload Pincode Data</a></li>
        <li><a href="../Logout.aspx">Logout</a></li>
    </ul>
</body>
</html>
