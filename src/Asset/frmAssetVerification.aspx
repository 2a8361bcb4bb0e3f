<%@ Page Title="Asset Verification" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetVerification.aspx.cs" Inherits="AssetMobileApplication.Asset.frmAssetVerification" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function fncLoadAssetCodes(box) {
            fetch('frmAssetVerification.aspx/GetAssetCode', { method: 'POST', headers: { 'Content-Type': 'application/json; charset=utf-8' }, body: JSON.stringify({ prefix: box.value }) })
                .then(function (r) { return r.json(); })
                .then(function (r) {
                    var list = document.getElementById('dlAssetCodes'); list.innerHTML = '';
                    (r.d || []).forEach(function (code) { var o = document.createElement('option'); o.value = code; list.appendChild(o); });
                });
        }
        function fncUpdateLocationConfirmation() { document.getElementById('divUpdateLocation').style.display = 'block'; }
        function fncCloseUpdateLocation() { document.getElementById('divUpdateLocation').style.display = 'none'; return false; }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Verification</h3>
    <asp:Label ID="Label1" runat="server" Text="Asset Code"></asp:Label>
    <asp:TextBox ID="txtAssetCode" runat="server" list="dlAssetCodes" autocomplete="off" oninput="fncLoadAssetCodes(this);"></asp:TextBox>
    <datalist id="dlAssetCodes"></datalist>
    <asp:LinkButton ID="lnkAssetCodeScan" runat="server" Text="Scan" OnClick="lnkAssetCodeScan_Click"></asp:LinkButton>
    <asp:GridView ID="gvAssetDetails" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="SNo" HeaderText="S.No" />
            <asp:BoundField DataField="AssetCode" HeaderText="Asset Code" />
            <asp:BoundField DataField="Description" HeaderText="Description" />
        </Columns>
    </asp:GridView>
    <asp:LinkButton ID="lnkSave" runat="server" Text="Save (Partial)" OnClick="lnkSave_Click"></asp:LinkButton>
    <asp:LinkButton ID="lnkBack" runat="server" Text="Back" OnClientClick="window.location.href='frmAssetTask.aspx'; return false;"></asp:LinkButton>
    <asp:UpdatePanel ID="upDialog_Confirm" runat="server">
        <ContentTemplate>
            <div id="divUpdateLocation" style="display:none">
                <asp:Label ID="lblUpdateLocation" runat="server" Text="This asset belongs to another location. Move it to this location?"></asp:Label>
                <asp:LinkButton ID="lnkbtnYes" runat="server" Text="Yes" OnClick="lnkUpdateLocation_Click"></asp:LinkButton>
                <asp:LinkButton ID="lnkbtnNo" runat="server" Text="No" OnClientClick="return fncCloseUpdateLocation();"></asp:LinkButton>
            </div>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
