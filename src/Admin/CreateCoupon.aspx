<%@ Page Title="Create Coupon" Language="C#" AutoEventWireup="true" CodeBehind="CreateCoupon.aspx.cs" Inherits="GroceryStore.Admin.CreateCoupon" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Create Coupon</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>Create Coupon</h2>
        <p>Coupon Code: <input type="text" id="txtcouponcode" runat="server" /></p>
        <p>Comment: <input type="text" id="txtcomment" runat="server" /></p>
        <p>Amount: <input type="text" id="txtamount" runat="server" /></p>
        <p>Use Count: <input type="text" id="txtuseCount" runat="server" /></p>
        <p>Type: <asp:RadioButtonList ID="rdl1" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Selected="True">Flat</asp:ListItem>
                <asp:ListItem>Percent</asp:ListItem>
            </asp:RadioButtonList></p>
        <p>Start Date (yyyy-mm-dd): <asp:TextBox ID="txtSrtDate" runat="server" /></p>
        <p>End Date (yyyy-mm-dd): <asp:TextBox ID="txtEnddate" runat="server" /></p>
        <p>Status: <asp:RadioButtonList ID="Rbl2" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Selected="True">Active</asp:ListItem>
                <asp:ListItem>Inactive</asp:ListItem>
            </asp:RadioButtonList></p>
        <asp:Button ID="btnSubmit" runat="server" Text="Create" OnClick="btnSubmit_Click" />
        <p><a href="HomeAdmin.aspx">Admin Home</a></p>
    </form>
</body>
</html>
