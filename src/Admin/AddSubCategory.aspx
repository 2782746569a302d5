<%@ Page Title="Add Sub Category" Language="C#" AutoEventWireup="true" CodeBehind="AddSubCategory.aspx.cs" Inherits="GroceryStore.Admin.AddSubCategory" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Add Sub Category</title>
    <script type="text/javascript">
        function myfunctionSubCat() { alert('Sub Category Added Successfully'); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>Add Sub Category</h2>
        <p>Category: <asp:DropDownList ID="ProCategry" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ProCategry_SelectedIndexChanged" /></p>
        <p>Sub Category Name: <input type="text" name="catname" />
            <asp:CheckBox ID="chkStatus" runat="server" Text="Active" Checked="true" />
            <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" /></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:GridView ID="GVSubCategory" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnRowEditing="EditCategory" OnRowCancelingEdit="CancelEdit" OnRowUpdating="UpdateCategory" OnPageIndexChanging="OnPaging">
                    <Columns>
                        <asp:TemplateField HeaderText="Category Id">
                            <ItemTemplate><asp:Label ID="lblCat_ID" runat="server" Text='<%# Eval("Pro_CatId") %>' /></ItemTemplate>
                            <EditItemTemplate><asp:Label ID="lblCat_ID" runat="server" Text='<%# Eval("Pro_CatId") %>' /></EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Id">
                            <ItemTemplate><asp:Label ID="lblSubCat_ID" runat="server" Text='<%# Eval("Sub_Pro_CatId") %>' /></ItemTemplate>
                            <EditItemTemplate><asp:Label ID="lblSubCat_ID" runat="server" Text='<%# Eval("Sub_Pro_CatId") %>' /></EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Name">
                            <ItemTemplate><%# Eval("Sub_Pro_CategorytName") %></ItemTemplate>
                            <EditItemTemplate><asp:TextBox ID="txtsubCat_Name" runat="server" Text='<%# Eval("Sub_Pro_CategorytName") %>' /></EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Type">
                            <ItemTemplate><%# Eval("Sub_Pro_Type") %></ItemTemplate>
                            <EditItemTemplate><asp:TextBox ID="txtSubCat_Type" runat="server" Text='<%# Eval("Sub_Pro_Type") %>' /></EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Active">
                            <ItemTemplate><%# Eval("Sub_Pro_Status") %></ItemTemplate>
                            <EditItemTemplate><asp:CheckBox ID="chkbox2" runat="server" Checked='<%# Eval("Sub_Pro_Status").Equals(true) %>' /></EditItemTemplate>
                        </asp:TemplateField>
                        <asp:CommandField ShowEditButton="true" />
                        <asp:TemplateField>
                            <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" OnClick="DeleteCategory" /></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p><a href="HomeAdmin.aspx">Admin Home</a></p>
    </form>
</body>
</html>
