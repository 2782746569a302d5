<%@ Page Title="Add Child Category" Language="C#" AutoEventWireup="true" CodeBehind="AddChildCategory.aspx.cs" Inherits="GroceryStore.Admin.AddChildCategory" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Add Child Category</title>
    <script type="text/javascript">
        function myfunctionSubSubCat() { alert('Child Category Added Successfully'); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>Add Child Category</h2>
        <p>Category: <asp:DropDownList ID="ddlPCat" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPCat_SelectedIndexChanged" /></p>
        <p>Sub Category: <asp:DropDownList ID="ddlChildCat" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlChildCat_SelectedIndexChanged" /></p>
        <p>Child Category Name: <input type="text" name="catname" />
            <asp:CheckBox ID="chkStatus" runat="server" Text="Active" Checked="true" />
            <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" /></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p>Show child category: <asp:DropDownList ID="ddlChildCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlChildCategory_SelectedIndexChanged" /></p>
                <asp:GridView ID="GVChildCategory" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnRowEditing="EditCategory" OnRowCancelingEdit="CancelEdit" OnRowUpdating="UpdateCategory" OnPageIndexChanging="OnPaging">
                    <Columns>
                        <asp:TemplateField HeaderText="Category Id">
                            <ItemTemplate><asp:Label ID="lblCat_ID" runat="server" Text='<%# Eval("Pro_CatId") %>' /></ItemTemplate>
                            <EditItemTemplate><asp:Label ID="lblCat_ID" runat="server" Text='<%# Eval("Pro_CatId") %>' /></EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Sub Category Id">
                            <ItemTemplate><asp:Label ID="lblSubCat_ID" runat="server" Text='<%# Eval("Sub_Pro_CatId") %>' /></ItemTemplate>
                            <EditItemTemplate><asp:Label ID="lblSubCat_ID" runat="server" Text='<%# Eval("Sub_Pro_CatId") %>' /></EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Id">
                            <ItemTemplate><asp:Label ID="lblChildCat_ID" runat="server" Text='<%# Eval("SubSub_Pro_CatId") %>' /></ItemTemplate>
                            <EditItemTemplate><asp:Label ID="lblChildCat_ID" runat="server" Text='<%# Eval("SubSub_Pro_CatId") %>' /></EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Name">
                            <ItemTemplate><%# Eval("SubSub_Pro_CategorytName") %></ItemTemplate>
                            <EditItemTemplate><asp:TextBox ID="txtchildCat_Name" runat="server" Text='<%# Eval("SubSub_Pro_CategorytName") %>' /></EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Type">
                            <ItemTemplate><%# Eval("SubSub_Pro_Type") %></ItemTemplate>
                            <EditItemTemplate><asp:TextBox ID="txtChildCat_Type" runat="server" Text='<%# Eval("SubSub_Pro_Type") %>' /></EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Active">
                            <ItemTemplate><%# Eval("SubSub_Pro_Status") %></ItemTemplate>
                            <EditItemTemplate><asp:CheckBox ID="chkbox3" runat="server" Checked='<%# Eval("SubSub_Pro_Status").Equals(true) %>' /></EditItemTemplate>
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
