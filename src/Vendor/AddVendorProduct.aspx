<%@ Page Title="Add products" Language="C#" MasterPageFile="~/Vendor/VendorMaster.Master" AutoEventWireup="true" CodeBehind="AddVendorProduct.aspx.cs" Inherits="GroceryStore.Vendor.AddVendorProduct" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Add products</h2>
    <p>
        Category: <asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged"></asp:DropDownList>
        Sub category: <asp:DropDownList ID="ddlSubCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubCategory_SelectedIndexChanged"></asp:DropDownList>
        Child category: <asp:DropDownList ID="ddlChildCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlChildCategory_SelectedIndexChanged"></asp:DropDownList>
    </p>
    <asp:GridView ID="gvAddVenPro" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId">
        <Columns>
            <asp:TemplateField>
                <HeaderTemplate><asp:CheckBox ID="chkAll" runat="server" AutoPostBack="true" OnCheckedChanged="OnCheckedChanged" /></HeaderTemplate>
                <ItemTemplate><asp:CheckBox ID="chkRow" runat="server" AutoPostBack="true" OnCheckedChanged="OnCheckedChanged" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Product">
                <ItemTemplate><asp:Label ID="lblProductName" runat="server" Text='<%# Eval("ProductName") %>'></asp:Label></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="MRP">
                <ItemTemplate><asp:Label ID="lblMRP" runat="server" Text='<%# Eval("Price_MRP") %>'></asp:Label></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Selling price">
                <ItemTemplate><asp:Label ID="lblSellingPrice" runat="server" Text='<%# Eval("selling_Price") %>'></asp:Label></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Stock">
                <ItemTemplate><asp:TextBox ID="txtStock" runat="server" Visible="false"></asp:TextBox></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Unit">
                <ItemTemplate><asp:TextBox ID="txtUnit" runat="server" Visible="false"></asp:TextBox></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnaddVproduct" runat="server" Text="Add chosen products" OnClick="Update" Visible="false" />
</asp:Content>
