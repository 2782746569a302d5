<%@ Page Title="Basket offer" Language="C#" MasterPageFile="~/Vendor/VendorMaster.Master" AutoEventWireup="true" CodeBehind="CreateBasketOffer.aspx.cs" Inherits="GroceryStore.Vendor.CreateBasketOffer" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function basketCall(method, args) {
            var x = new XMLHttpRequest();
            x.open('POST', 'CreateBasket.aspx/' + method, true);
            x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            x.onload = function () { showBasket(JSON.parse(x.responseText).d); };
            x.send(JSON.stringify(args));
        }
        function addProduct(b) {
            basketCall('AddProduct', { ProductId: parseInt(b.getAttribute('data-id')), ProductName: b.getAttribute('data-name'),
                UnitPrice: b.getAttribute('data-mrp'), Discount: b.getAttribute('data-discount'), SellingPrice: b.getAttribute('data-price') });
        }
        function showBasket(basket) {
            var rows = '';
            for (var i = 0; i < basket._BasketItem.length; i++) {
                var p = basket._BasketItem[i];
                rows += '<tr><td>' + p.ProductName + '</td><td>' + p.Quantity + '</td><td>' + p.SellingPrice + '</td><td>' + p.NetPrice +
                    '</td><td><input type="button" value="Remove" onclick="basketCall(\'DelProduct\', { ProductId: ' + p.ProductId + ' })" /></td></tr>';
            }
            document.getElementById('basketItems').innerHTML = rows;
            document.getElementById('HFTotal').value = basket.AllTotal;
            document.getElementById('basketTotal').innerHTML = basket.AllTotal;
            netAmount();
        }
        function netAmount() {
            var total = parseFloat(document.getElementById('HFTotal').value) || 0, discount = document.getElementById('txtdiscout').value;
            document.getElementById('lblnetBasketAmount').innerHTML = (total - (parseFloat(discount) || 0)).toFixed(2);
            document.getElementById('HFDiscount').value = (total > 0 && discount != '') ? (parseFloat(discount) * 100 / total).toFixed(2) : '';
        }
        window.onload = function () { basketCall('loadProducts', {}); };
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Basket offer</h2>
    <p>
        Category: <asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged"></asp:DropDownList>
        Sub category: <asp:DropDownList ID="ddlSubCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubCategory_SelectedIndexChanged"></asp:DropDownList>
        Child category: <asp:DropDownList ID="ddlChildCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlChildCategory_SelectedIndexChanged"></asp:DropDownList>
    </p>
    <asp:ListView ID="ListViewBasketOffer" runat="server">
        <LayoutTemplate>
            <table><tr><th>Product</th><th>MRP</th><th>Discount</th><th>Selling price</th><th></th></tr>
                <asp:PlaceHolder ID="itemPlaceholder" runat="server"></asp:PlaceHolder>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr><td><%# Eval("ProductName") %></td><td><%# Eval("MRP") %></td><td><%# Eval("Product_Discount") %></td><td><%# Eval("selling_Price") %></td>
                <td><input type="button" value="Add to basket" onclick="addProduct(this)" data-id='<%# Eval("ProductId") %>' data-name='<%# Eval("ProductName") %>'
                    data-mrp='<%# Eval("MRP") %>' data-discount='<%# Eval("Product_Discount") %>' data-price='<%# Eval("selling_Price") %>' /></td></tr>
        </ItemTemplate>
        <EmptyDataTemplate><p>No products of yours in this category.</p></EmptyDataTemplate>
    </asp:ListView>
    <h3>Basket</h3>
    <table><tr><th>Product</th><th>Quantity</th><th>Selling price</th><th>Net price</th><th></th></tr><tbody id="basketItems"></tbody></table>
    <p>Total: <span id="basketTotal"></span></p>
    <p>Basket name: <asp:TextBox ID="txtBasketName" runat="server"></asp:TextBox></p>
    <p>Discount (Rs.): <asp:TextBox ID="txtdiscout" runat="server" ClientIDMode="Static" onkeyup="netAmount()" onchange="netAmount()"></asp:TextBox></p>
    <p>Basket price: <span id="lblnetBasketAmount" runat="server" clientidmode="Static"></span></p>
    <asp:HiddenField ID="HFDiscount" runat="server" ClientIDMode="Static" />
    <asp:HiddenField ID="HFTotal" runat="server" ClientIDMode="Static" />
    <asp:Button ID="btncreatebasket" runat="server" Text="Create basket offer" OnClick="btncreatebasket_Click" />
</asp:Content>
