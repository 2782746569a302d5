<%@ Page Title="Plans" Language="C#" MasterPageFile="~/Vendor/VendorMaster.Master" AutoEventWireup="true" CodeBehind="Plans.aspx.cs" Inherits="GroceryStore.Vendor.Plans" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Plans</h2>
    <asp:GridView ID="GVPlans" runat="server" AutoGenerateColumns="false" DataKeyNames="PId">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="chkCtrl" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Plan_Name" HeaderText="Plan" />
            <asp:BoundField DataField="Plan_Validity" HeaderText="Validity" />
            <asp:BoundField DataField="Plan_Commission" HeaderText="Commission" />
            <asp:BoundField DataField="Plan_Price" HeaderText="Price (Rs.)" />
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnSubmit" runat="server" Text="Pay for the chosen plan" OnClick="btnSubmit_Click" />
</asp:Content>
