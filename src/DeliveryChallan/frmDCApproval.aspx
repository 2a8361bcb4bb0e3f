<%@ Page Title="DC Approval" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmDCApproval.aspx.cs" Inherits="AssetMobileApplication.DeliveryChallan.frmDCApproval" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function $id(id) { return document.getElementById(id); }
        var dcBoxes = { DispatchDate: '<%= txtDispatchDate.ClientID %>', DispatchBy: '<%= txtDispatchBy.ClientID %>',
            DCType: '<%= txtDCType.ClientID %>', BillTo: '<%= txtBillTo.ClientID %>', DeliveryAt: '<%= txtDeliveryAt.ClientID %>' };
        // The list of dispatch numbers while typing ("no|no").
        function fncSearchDispatchNo(box) {
            PageMethods.SearchDispatchNoForDCApproval(box.value, function (r) {
                var dl = $id('dlDispatchNo'); dl.innerHTML = '';
                for (var i = 0; i < r.length; i++) { var o = document.createElement('option'); o.value = r[i].split('|')[0]; dl.appendChild(o); }
            });
        }
        // The header and lines of the chosen dispatch number.
        function fncShowDetails(no) {
            PageMethods.fncGetDetailsForDCApproval(no, function (r) {
                var ds = r ? JSON.parse(r) : {}, h = (ds.Table || [])[0] || {}, lines = ds.Table1 || [];
                for (var k in dcBoxes) $id(dcBoxes[k]).value = h[k] == null ? '' : h[k];
                var t = document.createElement('table'); t.border = 1;
                var head = ['Asset Code', 'Asset Name', 'Qty', 'Value', 'Remarks'];
                for (var i = -1; i < lines.length; i++) {
                    var row = t.insertRow(-1), l = lines[i];
                    var cells = i < 0 ? head : [l.AssetCode, l.AssetName, l.Quantity, l.Value, l.Remarks];
                    for (var j = 0; j < cells.length; j++) row.insertCell(-1).textContent = cells[j] == null ? '' : cells[j];
                }
                var div = $id('divDCLines'); div.innerHTML = ''; if (lines.length) div.appendChild(t);
            });
        }
        function fncClear() {
            $id('<%= txtDispatchNo.ClientID %>').value = ''; fncShowDetails('');
            return false;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>DC Approval</h3>
    <table>
        <tr>
            <td><asp:Label ID="Label1" runat="server" Text="Dispatch No"></asp:Label></td>
            <td><asp:TextBox ID="txtDispatchNo" runat="server" list="dlDispatchNo" autocomplete="off"
                onkeyup="fncSearchDispatchNo(this);" onchange="fncShowDetails(this.value);"></asp:TextBox></td>
            <td><asp:Label ID="Label3" runat="server" Text="Dispatch Date"></asp:Label></td>
            <td><asp:TextBox ID="txtDispatchDate" runat="server" ReadOnly="true"></asp:TextBox></td>
            <td><asp:Label ID="Label4" runat="server" Text="Dispatch By"></asp:Label></td>
            <td><asp:TextBox ID="txtDispatchBy" runat="server" ReadOnly="true"></asp:TextBox></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label5" runat="server" Text="DC Type"></asp:Label></td>
            <td><asp:TextBox ID="txtDCType" runat="server" ReadOnly="true"></asp:TextBox></td>
            <td><asp:Label ID="Label6" runat="server" Text="Bill To"></asp:Label></td>
            <td><asp:TextBox ID="txtBillTo" runat="server" ReadOnly="true"></asp:TextBox></td>
            <td><asp:Label ID="Label7" runat="server" Text="Delivery At"></asp:Label></td>
            <td><asp:TextBox ID="txtDeliveryAt" runat="server" ReadOnly="true"></asp:TextBox></td>
        </tr>
    </table>
    <datalist id="dlDispatchNo"></datalist>
    <div id="divDCLines"></div>
    <asp:LinkButton ID="lnkDCApprove" runat="server" Text="Approve" OnClick="lnkDCApprove_Click"></asp:LinkButton>
    <asp:LinkButton ID="lnkDCReject" runat="server" Text="Reject" OnClick="lnkDCReject_Click"></asp:LinkButton>
    <asp:LinkButton ID="lnkClear" runat="server" Text="Clear" OnClientClick="return fncClear();"></asp:LinkButton>
</asp:Content>
