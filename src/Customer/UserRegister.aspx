<%@ Page Title="Sign Up" Language="C#" AutoEventWireup="true" CodeBehind="UserRegister.aspx.cs" Inherits="GroceryStore.Customer.UserRegister" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sign Up</title>
</head>
<body>
    <a id="A1" runat="server" href="~/Default.aspx">Home</a>
    <form id="myForm" runat="server">
        <h2>Sign Up</h2>
        E-mail <input id="txtemail" runat="server" type="text" onblur="verifyEmail()" /> <span id="emailMsg"></span><br />
        Password <input name="password" type="password" /><br />
        First name <input name="firstname" type="text" /><br />
        Last name <input name="lastname" type="text" /><br />
        Mobile <input name="Mobile" type="text" /><br />
        City <input name="city" type="text" /><br />
        Pincode <input name="pincode" type="text" /><br />
        <asp:Button ID="btnSubmit" runat="server" Text="Sign Up" OnClick="btnSubmit_Click" />
    </form>
    <script type="text/javascript">
        function verifyEmail() {
            var email = document.getElementById('txtemail').value;
            if (email == '') return;
            var x = new XMLHttpRequest();
            x.open('POST', 'UserRegister.aspx/VerifyUserEmailID', true);
            x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            x.onload = function () {
                var used = JSON.parse(x.responseText).d != '0';
                document.getElementById('emailMsg').innerHTML = used ? 'This e-mail is already registered.' : '';
                document.getElementById('btnSubmit').disabled = used;
            };
            x.send(JSON.stringify({ emailid: email }));
        }
    </script>
</body>
</html>
