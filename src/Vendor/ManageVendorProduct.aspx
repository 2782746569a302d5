<%@ Page Title="Manage products" Language="C#" MasterPageFile="~/Vendor/VendorMaster.Master" AutoEventWireup="true" CodeBehind="ManageVendorProduct.aspx.cs" Inherits="GroceryStore.Vendor.ManageVendorProduct" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <ajaxToolkit:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" EnablePartialRendering="false"></ajaxToolkit:ToolkitScriptManager>
    <h2>Manage products</h2>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:GridView ID="Gv1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="OnPaging">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" OnClick="Edit"></asp:LinkButton></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="ProductId" HeaderText="Product Id" />
                    <asp:BoundField DataField="ProductName" HeaderText="Product" />
                    <asp:BoundField DataField="MRP" HeaderText="MRP" />
                    <asp:BoundField DataField="Product_Discount" HeaderText="Discount" />
                    <asp:BoundField DataField="selling_Price" HeaderText="Selling price" />
                    <asp:BoundField DataField="Comment" HeaderText="Comment" />
                </Columns>
            </asp:GridView>
            <asp:LinkButton ID="lnkFake" runat="server"></asp:LinkButton>
            <asp:Panel ID="P1" runat="server" Style="display:none">
                <h3>Edit product</h3>
                <p>Product Id: <asp:TextBox ID="txtProductid" runat="server"></asp:TextBox></p>
                <p>Product: <asp:TextBox ID="txtproductname" runat="server"></asp:TextBox></p>
                <p>MRP: <asp:TextBox ID="txtMRP" runat="server"></asp:TextBox></p>
                <p>Discount: <asp:TextBox ID="txtdiscount" runat="server"></asp:TextBox></p>
                <p>Selling price (MRP - discount): <asp:TextBox ID="txtSelling_price" runat="server"></asp:TextBox></p>
                <p>Comment: <asp:TextBox ID="txtcomment" runat="server"></asp:TextBox></p>
                <asp:Button ID="Sbumit" runat="server" Text="Save" OnClick="Submit" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" />
            </asp:Panel>
            <ajaxToolkit:ModalPopupExtender ID="popup" runat="server" TargetControlID="lnkFake" PopupControlID="P1" CancelControlID="btnCancel"></ajaxToolkit:ModalPopupExtender>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
