<%@ Page Title="DC Report" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmDCReport.aspx.cs" Inherits="AssetMobileApplication.DeliveryChallan.frmDCReport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        // The lists of dispatch numbers / asset codes while typing ("x|x").
        function fncSearch(box, method, listId) {
            PageMethods[method](box.value, function (r) {
                var dl = document.getElementById(listId); dl.innerHTML = '';
                for (var i = 0; i < r.length; i++) { var o = document.createElement('option'); o.value = r[i].split('|')[0]; dl.appendChild(o); }
            });
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>DC Report</h3>
    <table>
        <tr>
            <td>DC Type</td><td><asp:DropDownList ID="ddlDCType" runat="server"></asp:DropDownList></td>
            <td>Dispatch No</td><td><asp:TextBox ID="txtDispatchNo" runat="server" list="dlDispatchNo" autocomplete="off"
                onkeyup="fncSearch(this, 'SearchDispatchNoForDCReport', 'dlDispatchNo');"></asp:TextBox></td>
            <td>Asset Code</td><td><asp:TextBox ID="txtAssetCode" runat="server" list="dlAssetCode" autocomplete="off"
                onkeyup="fncSearch(this, 'SearchAssetCodeForDCReport', 'dlAssetCode');"></asp:TextBox></td>
        </tr>
        <tr>
            <td>From Date (dd/mm/yyyy)</td><td><asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox></td>
            <td>To Date (dd/mm/yyyy)</td><td><asp:TextBox ID="txtToDate" runat="server"></asp:TextBox></td>
            <td><asp:LinkButton ID="lnkLoad" runat="server" Text="Load" OnClick="lnkLoad_Click"></asp:LinkButton></td>
            <td><asp:ImageButton ID="btnExcelExport" runat="server" ImageUrl="~/images/excel.png" AlternateText="Export to Excel" OnClick="btnExcelExport_Click" /></td>
        </tr>
    </table>
    <datalist id="dlDispatchNo"></datalist>
    <datalist id="dlAssetCode"></datalist>
    <div id="divgvDCDetails" runat="server">
        <asp:GridView ID="gvDCDetails" runat="server" AutoGenerateColumns="false" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="DispatchNo" HeaderText="Dispatch No" />
                <asp:BoundField DataField="DispatchDate" HeaderText="Dispatch Date" />
                <asp:BoundField DataField="DCType" HeaderText="DC Type" />
                <asp:BoundField DataField="Department" HeaderText="Department" />
                <asp:BoundField DataField="DispatchBy" HeaderText="Dispatch By" />
                <asp:BoundField DataField="BillTo" HeaderText="Bill To" />
                <asp:BoundField DataField="DeliveryAt" HeaderText="Delivery At" />
                <asp:BoundField DataField="AssetCode" HeaderText="Asset Code" />
                <asp:BoundField DataField="AssetName" HeaderText="Asset Name" />
                <asp:BoundField DataField="Quantity" HeaderText="Qty" />
                <asp:BoundField DataField="Value" HeaderText="Value" />
                <asp:BoundField DataField="Status" HeaderText="Status" />
                <asp:BoundField DataField="Printed" HeaderText="Printed" />
            </Columns>
        </asp:GridView>
    </div>
    <div id="divgvDCReturnDetails" runat="server" style="display: none">
        <asp:GridView ID="gvDCReturnDetails" runat="server" AutoGenerateColumns="false" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="DispatchNo" HeaderText="Dispatch No" />
                <asp:BoundField DataField="DispatchDate" HeaderText="Dispatch Date" />
                <asp:BoundField DataField="DCType" HeaderText="DC Type" />
                <asp:BoundField DataField="Department" HeaderText="Department" />
                <asp:BoundField DataField="DispatchBy" HeaderText="Dispatch By" />
                <asp:BoundField DataField="BillTo" HeaderText="Bill To" />
                <asp:BoundField DataField="DeliveryAt" HeaderText="Delivery At" />
                <asp:BoundField DataField="AssetCode" HeaderText="Asset Code" />
                <asp:BoundField DataField="AssetName" HeaderText="Asset Name" />
                <asp:BoundField DataField="Quantity" HeaderText="Qty" />
                <asp:BoundField DataField="Value" HeaderText="Value" />
                <asp:BoundField DataField="Status" HeaderText="Status" />
                <asp:BoundField DataField="Printed" HeaderText="Printed" />
                <asp:BoundField DataField="ReturnDate" HeaderText="Return Date" />
                <asp:BoundField DataField="ReturnQty" HeaderText="Returned Qty" />
                <asp:BoundField DataField="BalanceQty" HeaderText="Balance Qty" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
