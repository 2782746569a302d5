<%@ Page Title="My Addresses" Language="C#" AutoEventWireup="true" CodeBehind="CustomerAddress.aspx.cs" Inherits="GroceryStore.Customer.CustomerAddress" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>My Addresses</title>
</head>
<body>
    <a id="A1" runat="server" href="~/Default.aspx">Home</a> | Hello <span id="lblUserName" runat="server"></span>
    <form id="alladdress" runat="server">
        <ajaxToolkit:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
        <a id="A3" runat="server" href="~/Logout.aspx">Logout (<span id="lblUserName1" runat="server"></span>)</a>
        <h2>My Addresses</h2>
        <asp:ListView ID="listViewAddress1" runat="server" DataKeyNames="locNo" OnItemDataBound="dataBound"
            OnItemDeleting="listViewAddress1_ItemDeleting" OnItemCommand="SelectDeliveryAddress">
            <LayoutTemplate><div id="itemPlaceholder" runat="server"></div></LayoutTemplate>
            <ItemTemplate>
                <div>
                    <b><asp:Label ID="lblNickname" runat="server" Text='<%# Eval("Cust_Add_Type") %>' /></b><br />
                    <asp:Label ID="lblAddress10" runat="server" Text='<%# Eval("Cust_Address_1") %>' />
                    <asp:Label ID="lblAddress11" runat="server" Text='<%# Eval("Cust_Address_2") %>' />
                    <asp:Label ID="lblAddress12" runat="server" Text='<%# Eval("Cust_Address_3") %>' /><br />
                    <asp:Label ID="lblCity13" runat="server" Text='<%# Eval("Cust_City") %>' />
                    <asp:Label ID="lblState14" runat="server" Text='<%# Eval("Cust_State") %>' />
                    <asp:Label ID="lblPincode15" runat="server" Text='<%# Eval("Cust_Zip") %>' />
                    <asp:Label ID="lblCountry16" runat="server" Text='<%# Eval("Cust_Country") %>' /><br />
                    <asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" OnClick="EditAdress" />
                    <asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandName="Delete" />
                    <asp:Button ID="DelivertoThis" runat="server" Text="Deliver to this address" CommandName="SelectAddress" CommandArgument='<%# Eval("locNo") %>' />
                </div>
            </ItemTemplate>
        </asp:ListView>
        <asp:LinkButton ID="lnkFake" runat="server" />
        <ajaxToolkit:ModalPopupExtender ID="MPEUpdate" runat="server" TargetControlID="lnkFake" PopupControlID="pnlPopupaddress" CancelControlID="btnClose" />
        <asp:Panel ID="pnlPopupaddress" runat="server" style="display:none">
            <h3>Edit Address</h3>
            Nick name <input id="txtnickname" runat="server" type="text" /><br />
            Address line 1 <input id="txtaddress01" runat="server" type="text" /><br />
            Address line 2 <input id="txtaddress02" runat="server" type="text" /><br />
            Address line 3 <input id="txtaddress03" runat="server" type="text" /><br />
            City <input id="txtcityedit" runat="server" type="text" /><br />
            State <input id="txtStateEdit" runat="server" type="text" /><br />
            Pincode <input id="txtPincodeEdit" runat="server" type="text" /><br />
            Country <input id="txtCountryEdit" runat="server" type="text" /><br />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="Update" />
            <asp:Button ID="btnClose" runat="server" Text="Close" />
        </asp:Panel>
        <div id="add_Address_Panel" runat="server" visible="false">
            <h3>Add Address</h3>
            Nick name <input id="AddType" runat="server" type="text" /><br />
            Address line 1 <input id="txtAddress1" runat="server" type="text" /><br />
            Address line 2 <input id="txtAddress2" runat="server" type="text" /><br />
            Address line 3 <input id="txtAddress3" runat="server" type="text" /><br />
            City <input id="txtcity" runat="server" type="text" /><br />
            State <input id="txtState" runat="server" type="text" /><br />
            Pincode <input id="txtZip" runat="server" type="text" /><br />
            Country <input id="txtCountry" runat="server" type="text" /><br />
            <asp:Button ID="btnaddnewadd" runat="server" Text="Add Address" OnClick="btnaddnewadd_Click" />
        </div>
    </form>
</body>
</html>
