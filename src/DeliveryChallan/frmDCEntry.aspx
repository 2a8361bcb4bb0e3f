<%@ Page Title="DC Entry" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmDCEntry.aspx.cs" Inherits="AssetMobileApplication.DeliveryChallan.frmDCEntry" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        var dcAssets = {}, dcLines = [];
        function $id(id) { return document.getElementById(id); }
        // Fills the asset list while typing: each answer is "code|name|vendor|price".
        function fncSearchAsset(box, method, listId, part) {
            PageMethods[method](box.value, function (r) {
                var dl = $id(listId); dl.innerHTML = '';
                for (var i = 0; i < r.length; i++) {
                    var p = r[i].split('|'); dcAssets[p[part]] = p;
                    var o = document.createElement('option'); o.value = p[part]; dl.appendChild(o);
                }
            });
        }
        function fncPickAsset(value) {
            var p = dcAssets[value]; if (!p) return;
            $id('<%= txtAssetCode.ClientID %>').value = p[0];
            $id('<%= txtAssetName.ClientID %>').value = p[1];
            $id('<%= hdVendorId.ClientID %>').value = p[2];
            $id('<%= hdPrice.ClientID %>').value = p[3];
        }
        function fncDCTypeChanged(ddl) {
            $id('<%= txtDCReturnDate.ClientID %>').disabled = ddl.value != 'Returnable';
        }
        // Adds the chosen asset as a line; the lines go to the server as JSON in hidXmlData.
        function fncAddDCDetails() {
            var code = $id('<%= txtAssetCode.ClientID %>'), qty = $id('<%= txtQty.ClientID %>');
            if (!dcAssets[code.value] || !(parseFloat(qty.value) > 0)) { alert('Choose an asset and enter the quantity'); return false; }
            dcLines.push({ AssetCode: code.value, AssetName: $id('<%= txtAssetName.ClientID %>').value, Quantity: parseFloat(qty.value),
                UnitPrice: parseFloat($id('<%= hdPrice.ClientID %>').value) || 0, VendorId: $id('<%= hdVendorId.ClientID %>').value,
                Remarks: $id('<%= txtRemarks.ClientID %>').value });
            fncShowLines();
            code.value = ''; qty.value = ''; $id('<%= txtAssetName.ClientID %>').value = ''; $id('<%= txtRemarks.ClientID %>').value = '';
            return false;
        }
        function fncRemoveLine(i) { dcLines.splice(i, 1); fncShowLines(); return false; }
        function fncShowLines() {
            var t = document.createElement('table'); t.border = 1;
            var head = ['Asset Code', 'Asset Name', 'Qty', 'Value', 'Remarks', ''];
            for (var i = -1; i < dcLines.length; i++) {
                var row = t.insertRow(-1), l = dcLines[i];
                var cells = i < 0 ? head : [l.AssetCode, l.AssetName, l.Quantity, l.Quantity * l.UnitPrice, l.Remarks];
                for (var j = 0; j < cells.length; j++) row.insertCell(-1).textContent = cells[j];
                if (i >= 0) row.insertCell(-1).innerHTML = '<a href="#" onclick="return fncRemoveLine(' + i + ');">Remove</a>';
            }
            var panel = $id('<%= Panel4.ClientID %>'); panel.innerHTML = ''; panel.appendChild(t);
            $id('<%= hidXmlData.ClientID %>').value = encodeURIComponent(JSON.stringify(dcLines));
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>DC Entry</h3>
    <table>
        <tr>
            <td><asp:Label ID="Label1" runat="server" Text="Dispatch No"></asp:Label></td>
            <td><asp:TextBox ID="txtDispatchNo" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label3" runat="server" Text="Dispatch Date (dd/mm/yyyy)"></asp:Label></td>
            <td><asp:TextBox ID="txtDispatchDate" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label4" runat="server" Text="Dispatch By"></asp:Label></td>
            <td><asp:TextBox ID="txtDispatchBy" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label15" runat="server" Text="Department"></asp:Label></td>
            <td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label14" runat="server" Text="DC Type"></asp:Label></td>
            <td><asp:DropDownList ID="ddlDCType" runat="server" onchange="fncDCTypeChanged(this);"></asp:DropDownList></td>
            <td><asp:Label ID="Label16" runat="server" Text="Return Date (dd/mm/yyyy)"></asp:Label></td>
            <td><asp:TextBox ID="txtDCReturnDate" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label6" runat="server" Text="Bill To"></asp:Label></td>
            <td><asp:TextBox ID="txtBillTo" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            <td><asp:Label ID="Label7" runat="server" Text="Delivery At"></asp:Label></td>
            <td><asp:TextBox ID="txtDeliveryAt" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            <td><asp:Label ID="Label5" runat="server" Text="Truck No"></asp:Label></td>
            <td><asp:TextBox ID="txtTruckNo" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label8" runat="server" Text="Bill GST No"></asp:Label></td>
            <td><asp:TextBox ID="txtBillGSTNo" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label9" runat="server" Text="Delivery GST No"></asp:Label></td>
            <td><asp:TextBox ID="txtDeliveryGSTNo" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label2" runat="server" Text="Electronic Reference"></asp:Label></td>
            <td><asp:TextBox ID="txtElectronicReference" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label17" runat="server" Text="DC Remarks"></asp:Label></td>
            <td colspan="5"><asp:TextBox ID="txtDCRemarks" runat="server"></asp:TextBox></td>
        </tr>
    </table>
    <h4>Assets</h4>
    <table>
        <tr>
            <td><asp:Label ID="Label11" runat="server" Text="Asset Code"></asp:Label></td>
            <td><asp:TextBox ID="txtAssetCode" runat="server" list="dlDCAssetCode" autocomplete="off"
                onkeyup="fncSearchAsset(this, 'GetAssetCodeForDCEntry', 'dlDCAssetCode', 0);" onchange="fncPickAsset(this.value);"></asp:TextBox></td>
            <td><asp:Label ID="Label12" runat="server" Text="Asset Name"></asp:Label></td>
            <td><asp:TextBox ID="txtAssetName" runat="server" list="dlDCAssetName" autocomplete="off"
                onkeyup="fncSearchAsset(this, 'GetAssetNameForDCEntry', 'dlDCAssetName', 1);" onchange="fncPickAsset(this.value);"></asp:TextBox></td>
            <td><asp:Label ID="Label13" runat="server" Text="Qty"></asp:Label></td>
            <td><asp:TextBox ID="txtQty" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label10" runat="server" Text="Remarks"></asp:Label></td>
            <td><asp:TextBox ID="txtRemarks" runat="server"></asp:TextBox></td>
            <td><asp:LinkButton ID="lnkAddDCDetails" runat="server" Text="Add" OnClientClick="return fncAddDCDetails();"></asp:LinkButton>
                <asp:LinkButton ID="lnkClear" runat="server" Text="Clear" OnClick="lnkClear_Click"></asp:LinkButton></td>
        </tr>
    </table>
    <datalist id="dlDCAssetCode"></datalist>
    <datalist id="dlDCAssetName"></datalist>
    <asp:Panel ID="Panel4" runat="server"></asp:Panel>
    <asp:Label ID="Label19" runat="server" Text="Attachment"></asp:Label>
    <asp:UpdatePanel ID="pdfpreview2" runat="server">
        <ContentTemplate>
            <asp:FileUpload ID="FileUpload1" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:LinkButton ID="lnkSave" runat="server" Text="Save" OnClick="lnkSave_Click"></asp:LinkButton>
    <asp:LinkButton ID="lnkDCCancel" runat="server" Text="Cancel" OnClick="lnkDCCancel_Click"></asp:LinkButton>
    <asp:Label ID="Label18" runat="server"></asp:Label>
    <asp:HiddenField ID="hidXmlData" runat="server" />
    <asp:HiddenField ID="hdVendorId" runat="server" />
    <asp:HiddenField ID="hdPrice" runat="server" />
</asp:Content>
