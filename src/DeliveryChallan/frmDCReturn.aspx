<%@ Page Title="DC Return" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmDCReturn.aspx.cs" Inherits="AssetMobileApplication.DeliveryChallan.frmDCReturn" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function $id(id) { return document.getElementById(id); }
        // The list of returnable dispatch numbers while typing ("no|no").
        function fncSearchDispatchNo(box) {
            PageMethods.fncSearchDispatchNoforDCReturn(box.value, function (r) {
                var dl = $id('dlDispatchNo'); dl.innerHTML = '';
                for (var i = 0; i < r.length; i++) { var o = document.createElement('option'); o.value = r[i].split('|')[0]; dl.appendChild(o); }
            });
        }
        // Puts the clicked line of the grid into the return boxes.
        function fncSelectLine(link) {
            var c = link.parentNode.parentNode.cells;
            var boxes = ['<%= txtReturnDispatchNo.ClientID %>', '<%= txtAssetCode.ClientID %>', '<%= txtAssetName.ClientID %>',
                '<%= txtActualQty.ClientID %>', null, '<%= txtBalanceQty.ClientID %>'];
            for (var i = 0; i < boxes.length; i++) if (boxes[i]) { $id(boxes[i]).value = c[i].textContent.trim(); $id(boxes[i]).readOnly = true; }
            return false;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>DC Return</h3>
    DC No <asp:TextBox ID="txtDCNo" runat="server" list="dlDispatchNo" autocomplete="off" onkeyup="fncSearchDispatchNo(this);"></asp:TextBox>
    <asp:LinkButton ID="btnFetchDCReturnDetails" runat="server" Text="Fetch" OnClick="btnFetchDCReturnDetails_Click"></asp:LinkButton>
    <datalist id="dlDispatchNo"></datalist>
    <asp:GridView ID="gvDCReturnDetails" runat="server" AutoGenerateColumns="false" EmptyDataText="No lines">
        <Columns>
            <asp:BoundField DataField="DispatchNo" HeaderText="Dispatch No" />
            <asp:BoundField DataField="AssetCode" HeaderText="Asset Code" />
            <asp:BoundField DataField="AssetName" HeaderText="Asset Name" />
            <asp:BoundField DataField="ActualQty" HeaderText="Actual Qty" />
            <asp:BoundField DataField="ReturnQty" HeaderText="Returned Qty" />
            <asp:BoundField DataField="BalanceQty" HeaderText="Balance Qty" />
            <asp:TemplateField>
                <ItemTemplate><a href="#" onclick="return fncSelectLine(this);">Select</a></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <table>
        <tr>
            <td>Dispatch No</td><td><asp:TextBox ID="txtReturnDispatchNo" runat="server"></asp:TextBox></td>
            <td>Asset Code</td><td><asp:TextBox ID="txtAssetCode" runat="server"></asp:TextBox></td>
            <td>Asset Name</td><td><asp:TextBox ID="txtAssetName" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>Actual Qty</td><td><asp:TextBox ID="txtActualQty" runat="server"></asp:TextBox></td>
            <td>Balance Qty</td><td><asp:TextBox ID="txtBalanceQty" runat="server"></asp:TextBox></td>
            <td>Return Qty</td><td><asp:TextBox ID="txtReturnQty" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>Attachment (xlsx, pdf)</td><td colspan="5"><asp:FileUpload ID="FileUpload1" runat="server" /></td>
        </tr>
    </table>
    <asp:LinkButton ID="lnkSave" runat="server" Text="Save" OnClick="lnkSave_Click"></asp:LinkButton>
</asp:Content>
