<%@ Page Title="Asset Audit" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetAudit.aspx.cs" Inherits="AssetMobileApplication.AssetManagement.frmAssetAudit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Audit</h3>
    <asp:UpdatePanel ID="Updatepanel1" runat="server">
        <ContentTemplate>
            <table>
                <tr><td><asp:Label ID="Label14" runat="server" Text="Location"></asp:Label></td><td><asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList></td>
                    <td><asp:Label ID="Label15" runat="server" Text="Department"></asp:Label></td><td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td></tr>
                <tr><td><asp:Label ID="Label17" runat="server" Text="Block"></asp:Label></td><td><asp:DropDownList ID="ddlBlockName" runat="server"></asp:DropDownList></td>
                    <td><asp:Label ID="Label18" runat="server" Text="Floor"></asp:Label></td><td><asp:DropDownList ID="ddlFloorName" runat="server"></asp:DropDownList></td></tr>
                <tr><td><asp:Label ID="Label19" runat="server" Text="Room"></asp:Label></td><td><asp:DropDownList ID="ddlRoom" runat="server"></asp:DropDownList></td>
                    <td><asp:Label ID="Label20" runat="server" Text="Cubical"></asp:Label></td><td><asp:DropDownList ID="ddlCubical" runat="server"></asp:DropDownList></td></tr>
                <tr><td><asp:Label ID="Label16" runat="server" Text="Employee"></asp:Label></td><td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td>
                    <td><asp:Label ID="Label1" runat="server" Text="Method"></asp:Label></td>
                    <td><asp:DropDownList ID="ddlMethod" runat="server">
                            <asp:ListItem Text="--Select--" Value=""></asp:ListItem>
                            <asp:ListItem Text="Assigned" Value="Assigned"></asp:ListItem>
                            <asp:ListItem Text="UnAssigned" Value="UnAssigned"></asp:ListItem>
                        </asp:DropDownList></td></tr>
            </table>
            <asp:LinkButton ID="lnkLoad" runat="server" OnClick="lnkLoad_Click">Load</asp:LinkButton>
            <asp:LinkButton ID="lnkCancel" runat="server" OnClick="lnkCancel_Click">Cancel</asp:LinkButton>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel5" runat="server">
        <ContentTemplate>
            <asp:GridView ID="gvAssetDetails" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:BoundField DataField="AssetCode" HeaderText="Asset Code" />
                    <asp:BoundField DataField="AssetName" HeaderText="Asset Name" />
                    <asp:BoundField DataField="Location" HeaderText="Location" />
                    <asp:BoundField DataField="Department" HeaderText="Department" />
                    <asp:BoundField DataField="Employee" HeaderText="Employee" />
                    <asp:BoundField DataField="Scan" HeaderText="Scan" />
                </Columns>
            </asp:GridView>
            <p>
                <asp:Label ID="Label2" runat="server" Text="Scan Asset"></asp:Label>
                <asp:TextBox ID="txtScanAsset" runat="server" list="lstAssetCodes" autocomplete="off" onkeyup="fncAssetCodeList(this)" onkeydown="return fncScanKey(event, this);"></asp:TextBox>
                <datalist id="lstAssetCodes"></datalist>
                <asp:TextBox ID="txtmsg" runat="server" Width="400px"></asp:TextBox>
            </p>
            <asp:LinkButton ID="btnsave" runat="server" OnClientClick="fncBuildXml();" OnClick="btnsave_Click">Save</asp:LinkButton>
            <asp:HiddenField ID="hdnXmlvalue" runat="server" />
            <asp:Label ID="lblDialog" runat="server"></asp:Label>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdateProgress ID="UpdateProgress1" runat="server">
        <ProgressTemplate>Loading...</ProgressTemplate>
    </asp:UpdateProgress>
    <script type="text/javascript">
        function fncId(id) { return document.getElementById(id); }
        function fncGridRows() {
            var g = fncId('<%= gvAssetDetails.ClientID %>');
            return g ? Array.prototype.slice.call(g.rows, 1) : [];
        }
        // Asset codes while typing, from the page method GetAssetCodeForAssetAudit ("code|code").
        function fncAssetCodeList(box) {
            if (box.value.length < 1) { return; }
            PageMethods.GetAssetCodeForAssetAudit(box.value, function (r) {
                var list = fncId('lstAssetCodes');
                list.innerHTML = '';
                for (var i = 0; i < r.length; i++) {
                    var o = document.createElement('option');
                    o.value = r[i].split('|')[1];
                    list.appendChild(o);
                }
            });
        }
        // Enter marks the scanned asset's row as found (Scan = Y). An asset that is not in the list
        // can be moved to the chosen location through the page method fncMoveAssetLocation.
        function fncScanKey(e, box) {
            if ((e.keyCode || e.which) !== 13) { return true; }
            var code = box.value.trim(), found = false;
            fncGridRows().forEach(function (row) {
                if (row.cells.length > 5 && row.cells[0].innerText.trim() === code) { row.cells[5].innerText = 'Y'; found = true; }
            });
            var msg = fncId('<%= txtmsg.ClientID %>');
            if (found) {
                msg.value = code + ' Scanned';
            } else if (code !== '' && confirm(code + ' is not in this list. Move it to the chosen location?')) {
                PageMethods.fncMoveAssetLocation(code, fncId('<%= ddlLocation.ClientID %>').value, fncId('<%= ddlBlockName.ClientID %>').value,
                    fncId('<%= ddlFloorName.ClientID %>').value, fncId('<%= ddlRoom.ClientID %>').value, fncId('<%= ddlDepartment.ClientID %>').value,
                    fncId('<%= ddlCubical.ClientID %>').value, fncId('<%= ddlEmployee.ClientID %>').value,
                    function (r) { msg.value = code + (r === 'Success' ? ' Moved' : ' Not Moved'); });
            }
            box.value = '';
            return false;
        }
        // The grid's scan results go to the server as URL-encoded XML in hdnXmlvalue.
        function fncBuildXml() {
            var rows = fncGridRows(), xml = '';
            rows.forEach(function (row) {
                if (row.cells.length > 5) {
                    xml += '<Table><AssetCode>' + row.cells[0].innerHTML.trim() + '</AssetCode><Scan>' + row.cells[5].innerText.trim() + '</Scan></Table>';
                }
            });
            fncId('<%= hdnXmlvalue.ClientID %>').value = xml === '' ? '' : encodeURIComponent('<NewDataSet>' + xml + '</NewDataSet>');
            return true;
        }
    </script>
</asp:Content>
