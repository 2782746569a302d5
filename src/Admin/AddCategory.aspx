<%@ Page Title="Add Category" Language="C#" AutoEventWireup="true" CodeBehind="AddCategory.aspx.cs" Inherits="GroceryStore.Admin.AddCategory" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Add Category</title>
    <script type="text/javascript">
        function myfunctioncat() { alert('Category Added Successfully'); location.href = 'AddCategory.aspx'; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>Add Category</h2>
        <p>Category Name: <input type="text" name="catname" />
            <asp:CheckBox ID="chkStatus" runat="server" Text="Active" Checked="true" />
            <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" /></p>
        <asp:GridView ID="GVMainCategory" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
            OnRowEditing="EditCategory" OnRowCancelingEdit="CancelEdit" OnRowUpdating="UpdateCategory" OnPageIndexChanging="OnPaging">
            <Columns>
                <asp:TemplateField HeaderText="Id">
                    <ItemTemplate><asp:Label ID="lblCat_ID" runat="server" Text='<%# Eval("Pro_CatId") %>' /></ItemTemplate>
                    <EditItemTemplate><asp:Label ID="lblCat_ID" runat="server" Text='<%# Eval("Pro_CatId") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Name">
                    <ItemTemplate><%# Eval("Pro_CategorytName") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtCatName" runat="server" Text='<%# Eval("Pro_CategorytName") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Type">
                    <ItemTemplate><%# Eval("Pro_Cat_Type") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtCat_Type" runat="server" Text='<%# Eval("Pro_Cat_Type") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Active">
                    <ItemTemplate><%# Eval("Pro_Status") %></ItemTemplate>
                    <EditItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" Checked='<%# Eval("Pro_Status").Equals(true) %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:CommandField ShowEditButton="true" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandArgument='<%# Eval("Pro_CatId") %>' OnClick="DeleteCategory" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p><a href="HomeAdmin.aspx">Admin Home</a></p>
    </form>
</body>
</html>
