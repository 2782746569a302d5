<%@ Page Title="Order Summary" Language="C#" AutoEventWireup="true" CodeBehind="Order_Summery.aspx.cs" Inherits="GroceryStore.Cart.Order_Summery" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Order Summary</title>
    <script type="text/javascript">
        function myfunction() { location.href = 'ConfirmCOD.aspx'; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <a id="A1" runat="server" href="~/Default.aspx">Home</a> | Hello <span id="lblUserName" runat="server"></span>
        <h2>Order Summary</h2>
        <asp:GridView ID="GVfinal" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowDataBound="GVfinal_RowDataBound">
            <Columns>
                <asp:BoundField DataField="ProductName" HeaderText="Product" FooterText="Total" />
                <asp:TemplateField HeaderText="MRP">
                    <ItemTemplate><asp:Label ID="lblMRP" runat="server" Text='<%# Eval("MRP") %>' /></ItemTemplate>
                    <FooterTemplate><asp:Label ID="lblTotalMRP" runat="server" /></FooterTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Discount">
                    <ItemTemplate><asp:Label ID="lbldiscount" runat="server" Text='<%# Eval("Discount") %>' /></ItemTemplate>
                    <FooterTemplate><asp:Label ID="lbltotalDiscount" runat="server" /></FooterTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Quantity">
                    <ItemTemplate><asp:Label ID="lblQuantity" runat="server" Text='<%# Eval("Quantity") %>' /></ItemTemplate>
                    <FooterTemplate><asp:Label ID="lbltotalquantity" runat="server" /></FooterTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Selling Price">
                    <ItemTemplate><asp:Label ID="lblSellingPrice" runat="server" Text='<%# Eval("Selling Price") %>' /></ItemTemplate>
                    <FooterTemplate><asp:Label ID="lblTotalPrice" runat="server" /></FooterTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <h3>Deliver to</h3>
        <asp:Repeater ID="AddressRpt" runat="server">
            <ItemTemplate>
                <b><%# Eval("Cust_Add_Type") %></b><br />
                <%# Eval("Cust_Address_1") %> <%# Eval("Cust_Address_2") %> <%# Eval("Cust_Address_3") %><br />
                <%# Eval("Cust_City") %> <%# Eval("Cust_State") %> <%# Eval("Cust_Zip") %> <%# Eval("Cust_Country") %>
            </ItemTemplate>
        </asp:Repeater>
        <br />
        <asp:Button ID="btnConfirmOrder" runat="server" Text="Place Order (Cash on Delivery)" OnClick="ConfirmOrder" />
    </form>
</body>
</html>
