<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="VendorRegistration.aspx.cs" Inherits="GroceryStore.Vendor.VendorRegistration" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Seller registration</title>
    <script type="text/javascript">
        function verifyEmail() {
            var email = document.getElementById('txtVEmail').value, msg = document.getElementById('emailmsg');
            if (email == '') return;
            var x = new XMLHttpRequest();
            x.open('POST', 'VendorRegistration.aspx/VerifyVendorEmailID', true);
            x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            x.onload = function () {
                var taken = JSON.parse(x.responseText).d != '0';
                msg.innerHTML = taken ? 'This e-mail is already registered.' : '';
                document.getElementById('btnSubmit').disabled = taken;
            };
            x.send(JSON.stringify({ emailid: email }));
        }
        function myfunction1() {
            alert('Registered. Open the link in the mail we sent you to activate your account.');
        }
    </script>
</head>
<body>
    <a id="A1" runat="server" href="~/">Home</a>
    <h2>Seller registration</h2>
    <form id="VForm" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
        <p>E-mail: <input id="txtVEmail" runat="server" type="text" onblur="verifyEmail()" /> <span id="emailmsg"></span></p>
        <p>Password: <input name="password" type="password" /></p>
        <p>First name: <input name="Firstname" type="text" /></p>
        <p>Last name: <input name="Lastname" type="text" /></p>
        <p>Mobile: <input name="Mobile" type="text" /></p>
        <p>City: <input name="city" type="text" /></p>
        <p>State: <input name="State" type="text" /></p>
        <p>Business type: <input name="BusType" type="text" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="Register" OnClick="btnSubmit_Click" />
        <p>Already registered? <a href="VendorLogin.aspx">Sign in</a></p>
    </form>
</body>
</html>
