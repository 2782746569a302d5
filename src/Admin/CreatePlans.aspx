<%@ Page Title="Create Plans" Language="C#" AutoEventWireup="true" CodeBehind="CreatePlans.aspx.cs" Inherits="GroceryStore.Admin.CreatePlans" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Create Plans</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>Create Plans</h2>
        <p>Plan Name: <input type="text" id="txtplan" runat="server" />
            Price (Rs): <input type="text" id="txtplanRs" runat="server" />
            Commission: <input type="text" id="txtcommission" runat="server" />
            <asp:Button ID="btnSubmit" runat="server" Text="Create" OnClick="btnSubmit_Click" /></p>
        <asp:GridView ID="GVPlans" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
            OnRowEditing="EditPlan" OnRowCancelingEdit="CancelEdit" OnRowUpdating="UpdatePlan" OnPageIndexChanging="OnPaging">
            <Columns>
                <asp:TemplateField HeaderText="Id">
                    <ItemTemplate><asp:Label ID="lblPlan_ID" runat="server" Text='<%# Eval("Plan_ID") %>' /></ItemTemplate>
                    <EditItemTemplate><asp:Label ID="lblPlan_ID" runat="server" Text='<%# Eval("Plan_ID") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Plan">
                    <ItemTemplate><%# Eval("Plan_Name") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtplanName" runat="server" Text='<%# Eval("Plan_Name") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Validity">
                    <ItemTemplate><%# Eval("Plan_Validity") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtPlanvalid" runat="server" Text='<%# Eval("Plan_Validity") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Price">
                    <ItemTemplate><%# Eval("Plan_Price") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtPrice" runat="server" Text='<%# Eval("Plan_Price") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Commission">
                    <ItemTemplate><%# Eval("Plan_Commission") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtplcomm" runat="server" Text='<%# Eval("Plan_Commission") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Subscription">
                    <ItemTemplate><%# Eval("Subscription_Type") %></ItemTemplate>
                    <EditItemTemplate>
                        <asp:DropDownList ID="ddl1" runat="server" SelectedValue='<%# Eval("Subscription_Type") %>'>
                            <asp:ListItem Value="">--Select--</asp:ListItem>
                            <asp:ListItem>Monthly</asp:ListItem>
                            <asp:ListItem>Yearly</asp:ListItem>
                        </asp:DropDownList>
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:CommandField ShowEditButton="true" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" OnClick="DeletePlan" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p><a href="HomeAdmin.aspx">Admin Home</a></p>
    </form>
</body>
</html>
