<%@ Page Title="Asset Request Approval" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="AssetRequestApproval.aspx.cs" Inherits="AssetMobileApplication.Asset.AssetRequestApproval" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function fncLoadRequestIds(box) {
            fetch('AssetRequestApproval.aspx/GetRequesId', { method: 'POST', headers: { 'Content-Type': 'application/json; charset=utf-8' }, body: JSON.stringify({ prefix: box.value }) })
                .then(function (r) { return r.json(); })
                .then(function (r) {
                    var list = document.getElementById('dlRequestIds'); list.innerHTML = '';
                    (r.d || []).forEach(function (item) { var o = document.createElement('option'); o.value = item.split('|')[1]; list.appendChild(o); });
                });
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Request Approval</h3>
    <asp:Label ID="Label1" runat="server" Text="Request Id"></asp:Label>
    <asp:TextBox ID="txtRequestId" runat="server" list="dlRequestIds" autocomplete="off" oninput="fncLoadRequestIds(this);"></asp:TextBox>
    <datalist id="dlRequestIds"></datalist>
    <asp:Button ID="btnFetchRequestDetails" runat="server" Text="Fetch" OnClick="btnFetchRequestDetails_Click" />
    <asp:LinkButton ID="lnkClear" runat="server" Text="Clear" OnClick="lnkClear_Click"></asp:LinkButton>
    <asp:GridView ID="gvRequestDetails" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="RequestId" HeaderText="Request Id" />
            <asp:BoundField DataField="AssetName" HeaderText="Asset Name" />
            <asp:BoundField DataField="AssetBrand" HeaderText="Brand" />
            <asp:BoundField DataField="RequestBy" HeaderText="Request By" />
            <asp:BoundField DataField="RequestDepartment" HeaderText="Department" />
            <asp:BoundField DataField="RequestQty" HeaderText="Qty" />
            <asp:BoundField DataField="Remarks" HeaderText="Remarks" />
            <asp:BoundField DataField="RequestDate" HeaderText="Request Date" />
            <asp:BoundField DataField="RequestStatus" HeaderText="Status" />
        </Columns>
    </asp:GridView>
    <asp:LinkButton ID="lnkAccept" runat="server" Text="Accept" OnClick="lnkAccept_Click"></asp:LinkButton>
    <asp:LinkButton ID="lnkReject" runat="server" Text="Reject" OnClick="lnkReject_Click"></asp:LinkButton>
</asp:Content>
