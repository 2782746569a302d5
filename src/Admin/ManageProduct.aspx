<%@ Page Title="Manage Product" Language="C#" AutoEventWireup="true" CodeBehind="ManageProduct.aspx.cs" Inherits="GroceryStore.Admin.ManageProduct" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Manage Product</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>Manage Product</h2>
        <p>Category: <asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged" />
            Sub Category: <asp:DropDownList ID="ddlSubCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubCategory_SelectedIndexChanged" />
            Child Category: <asp:DropDownList ID="ddlChildCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlChildCategory_SelectedIndexChanged" /></p>
        <div id="GVDiv" runat="server" visible="false">
            <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                <ContentTemplate>
                    <asp:GridView ID="gvmanageProduct" runat="server" AutoGenerateColumns="false" EmptyDataText="No Records Found">
                        <Columns>
                            <asp:TemplateField HeaderText="Id">
                                <ItemTemplate><asp:Label ID="lblpid" runat="server" Text='<%# Eval("ProductId") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Image">
                                <ItemTemplate><asp:Image ID="imgProduct" runat="server" Width="60" ImageUrl='<%# FormatImageUrl(Convert.ToString(Eval("txtImage1_Url"))) %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Name">
                                <ItemTemplate><asp:Label ID="lblPname" runat="server" Text='<%# Eval("ProductName") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Description">
                                <ItemTemplate><asp:Label ID="lbldes" runat="server" Text='<%# Eval("Description") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Brand">
                                <ItemTemplate><asp:Label ID="lblBrand" runat="server" Text='<%# Eval("Manufacturer") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Model No">
                                <ItemTemplate><asp:Label ID="lblModelNo" runat="server" Text='<%# Eval("ModelNo") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="MRP">
                                <ItemTemplate><asp:Label ID="lblPrise" runat="server" Text='<%# Eval("Price_MRP") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Variant">
                                <ItemTemplate><asp:Label ID="lblVarientName" runat="server" Text='<%# Eval("txtVariant_Name") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Value">
                                <ItemTemplate><asp:Label ID="lblVarientValue" runat="server" Text='<%# Eval("txtVariant_Value") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Unit">
                                <ItemTemplate><asp:Label ID="lblunit" runat="server" Text='<%# Eval("txtVariant_Unit") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Image 1">
                                <ItemTemplate><asp:Label ID="lblImgurl1" runat="server" Text='<%# Eval("txtImage1_Url") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Image 2">
                                <ItemTemplate><asp:Label ID="lblImgurl2" runat="server" Text='<%# Eval("txtImage2_Url") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Active">
                                <ItemTemplate><asp:Label ID="lblProductStatus" runat="server" Text='<%# Eval("Product_Status") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Features Title">
                                <ItemTemplate><asp:Label ID="lblFteaturesTitle" runat="server" Text='<%# Eval("txtFeatures_Title1") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Features">
                                <ItemTemplate><asp:Label ID="lbldesc" runat="server" Text='<%# Eval("txtFeatures_Desc1") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField>
                                <ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" OnClick="Edit" /></ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                    <asp:LinkButton ID="lnkFake" runat="server" />
                    <asp:Panel ID="P1" runat="server">
                        <div id="showForm" runat="server">
                            <h3>Edit Product</h3>
                            <p>Id: <asp:TextBox ID="txtid" runat="server" ReadOnly="true" /></p>
                            <p>Name: <asp:TextBox ID="txtProductName" runat="server" /></p>
                            <p>Description: <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
                            <p>Brand: <asp:TextBox ID="txtbrand" runat="server" /></p>
                            <p>Model No: <asp:TextBox ID="txtModelNo" runat="server" /></p>
                            <p>MRP: <asp:TextBox ID="txtPriseMrp" runat="server" /></p>
                            <p>Variant Name: <asp:TextBox ID="txtVarientName" runat="server" /></p>
                            <p>Unit: <asp:TextBox ID="txtunit" runat="server" /></p>
                            <p>Variant Value: <asp:TextBox ID="txtVarientValue" runat="server" /></p>
                            <p>Image 1: <asp:TextBox ID="txtImage1" runat="server" ReadOnly="true" /> New image: <asp:FileUpload ID="ImageUpload1" runat="server" /></p>
                            <p>Image 2: <asp:TextBox ID="txtImage2" runat="server" /></p>
                            <p>Active (True/False): <asp:TextBox ID="txtProductStatus" runat="server" /></p>
                            <p>Features Title: <asp:TextBox ID="txtFeaturesTitle1" runat="server" /></p>
                            <p>Features: <asp:TextBox ID="txtdesc" runat="server" TextMode="MultiLine" /></p>
                            <asp:HiddenField ID="img" runat="server" />
                            <asp:Button ID="Sbumit" runat="server" Text="Update" OnClick="Sbumit_Click" />
                            <asp:Button ID="btnCancel" runat="server" Text="Cancel" />
                        </div>
                    </asp:Panel>
                    <ajaxToolkit:ModalPopupExtender ID="popup" runat="server" TargetControlID="lnkFake" PopupControlID="P1" CancelControlID="btnCancel" />
                </ContentTemplate>
                <Triggers>
                    <asp:PostBackTrigger ControlID="Sbumit" />
                </Triggers>
            </asp:UpdatePanel>
        </div>
        <p><a href="HomeAdmin.aspx">Admin Home</a></p>
    </form>
</body>
</html>
