<%@ Page Title="My Profile" Language="C#" AutoEventWireup="true" CodeBehind="MyProfile.aspx.cs" Inherits="GroceryStore.Customer.MyProfile" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>My Profile</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <div>Hello <span id="lblUserName" runat="server"></span> | <a href="../Logout.aspx">Logout (<span id="lblUserName1" runat="server"></span>)</a></div>
        <h2>My Profile</h2>
        <div>
            <b><span id="lblname" runat="server"></span></b><br />
            <span id="lblemail" runat="server"></span><br />
            <span id="lblphone" runat="server"></span>
        </div>
        <div>
            <b><span id="lblNickName" runat="server"></span></b><br />
            <span id="lblAddress1" runat="server"></span><br />
            <span id="lblAddress2" runat="server"></span><br />
            <span id="lblAddress3" runat="server"></span><br />
            <span id="lblAddress4" runat="server"></span>
        </div>
        <h3>Update</h3>
        First name <input id="txtFirstName" runat="server" type="text" /><br />
        Last name <input id="txtLastName" runat="server" type="text" /><br />
        E-mail <input id="txtemail" runat="server" type="text" /><br />
        Mobile <input id="txtmobile1" runat="server" type="text" /><br />
        Alternate mobile <input id="txtmobile2" runat="server" type="text" /><br />
        Address nick name <input id="txtAddtype" runat="server" type="text" /><br />
        Address line 1 <input id="txtAddress1" runat="server" type="text" /><br />
        Address line 2 <input id="txtAddress2" runat="server" type="text" /><br />
        Address line 3 <input id="txtAddress3" runat="server" type="text" /><br />
        City <input id="txtcity" runat="server" type="text" /><br />
        State <input id="txtState" runat="server" type="text" /><br />
        Pincode <input id="txtZip" runat="server" type="text" /><br />
        Country <input id="txtCountry" runat="server" type="text" /><br />
        <asp:Button ID="btnupdate" runat="server" Text="Update" OnClick="btnupdate_Click" />
    </form>
</body>
</html>
