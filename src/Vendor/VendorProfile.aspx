<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="VendorProfile.aspx.cs" Inherits="GroceryStore.Vendor.VendorProfilePage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Seller profile</title></head>
<body>
    <a id="A1" runat="server" href="Vendor.aspx">Dashboard</a> | <span id="lblUserName" runat="server"></span>
    <h2>Seller profile</h2>
    <form id="VendorProfileForm" runat="server" enctype="multipart/form-data">
        <p>First name: <input id="txtFirstName" runat="server" type="text" /></p>
        <p>Last name: <input id="txtLastName" runat="server" type="text" /></p>
        <p>E-mail: <input id="txtemail" runat="server" type="text" /></p>
        <p>Mobile: <input id="txtmobile1" runat="server" type="text" /></p>
        <p>Alternate mobile: <input id="txtmobile2" runat="server" type="text" /></p>
        <p>Fax: <input id="txtFax" runat="server" type="text" /></p>
        <p>Logo: <input id="txtlogo" runat="server" type="text" readonly="readonly" /> <asp:FileUpload ID="vendorLogoUpload1" runat="server" /></p>
        <p>Address 1: <input id="txtAddress1" runat="server" type="text" /></p>
        <p>Address 2: <input id="txtAddress2" runat="server" type="text" /></p>
        <p>Address 3: <input id="txtAddress3" runat="server" type="text" /></p>
        <p>City: <input id="txtcity" runat="server" type="text" /></p>
        <p>Zip: <input id="txtZip" runat="server" type="text" /></p>
        <p>State: <input id="txtState" runat="server" type="text" /></p>
        <p>Country: <input id="txtCountry" runat="server" type="text" /></p>
        <asp:HiddenField ID="img" runat="server" />
        <asp:Button ID="btnSubmit" runat="server" Text="Update" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClientClick="location.href='Vendor.aspx'; return false;" />
    </form>
</body>
</html>
