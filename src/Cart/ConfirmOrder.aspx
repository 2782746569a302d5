<%@ Page Title="Payment" Language="C#" AutoEventWireup="true" CodeBehind="ConfirmOrder.aspx.cs" Inherits="GroceryStore.Cart.ConfirmOrder" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Payment</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal ID="Literal1" runat="server" />
        <a id="A3" runat="server" href="~/Default.aspx">Home</a>
        <div id="confirmDiv" runat="server">
            <h2>Payment <asp:Label ID="lblstatus" runat="server" /></h2>
            Date: <asp:Label ID="lblOrderDate" runat="server" /><br />
            Amount: <asp:Label ID="Amount" runat="server" /><br />
            Contact: <asp:Label ID="lblContact" runat="server" /><br />
            Bank: <asp:Label ID="lblbank" runat="server" /><br />
            <div id="Subscriptonalert" runat="server" visible="false"><asp:Label ID="lblmsg" runat="server" /></div>
        </div>
        <div id="AfterHideConfirm" runat="server" visible="false">
            <h2>No payment to show.</h2>
        </div>
    </form>
</body>
</html>
