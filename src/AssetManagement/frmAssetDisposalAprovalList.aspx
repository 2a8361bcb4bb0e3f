<%@ Page Title="Asset Disposal Approval" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetDisposalAprovalList.aspx.cs" Inherits="AssetMobileApplication.AssetManagement.frmAssetDisposalAprovalList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Disposal Approval</h3>
    <asp:Label ID="lblAssetDisposalDetails" runat="server" Text="Disposals waiting for approval" Font-Bold="true"></asp:Label>
    <asp:GridView ID="gvAssetDisposalList" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="AssetCode" HeaderText="Asset Code" />
            <asp:BoundField DataField="AssetName" HeaderText="Asset Name" />
            <asp:BoundField DataField="DisposedBy" HeaderText="Disposed By" />
            <asp:BoundField DataField="DisposedDate" HeaderText="Disposed Date" />
            <asp:BoundField DataField="DisposedPrice" HeaderText="Price" />
            <asp:BoundField DataField="Remarks" HeaderText="Remarks" />
            <asp:TemplateField HeaderText="Dispose">
                <ItemTemplate><asp:CheckBox ID="chkDispose" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Revert">
                <ItemTemplate><asp:LinkButton ID="gvbtnRevert" runat="server" OnClientClick="fncRevert(this);" OnClick="gvbtnRevert_Click">Revert</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:LinkButton ID="lnkDispose" runat="server" OnClick="lnkDispose_Click">Dispose</asp:LinkButton>
    <asp:LinkButton ID="lnkCancel" runat="server" OnClientClick="window.location.href = window.location.href; return false;">Cancel</asp:LinkButton>
    <asp:HiddenField ID="hdAssetCode" runat="server" />
    <script type="text/javascript">
        // The row's asset code (first cell) goes into hdAssetCode before the revert posts back.
        function fncRevert(link) {
            var row = link.parentNode.parentNode;
            document.getElementById('<%= hdAssetCode.ClientID %>').value = row.cells[0].innerText.trim();
        }
    </script>
</asp:Content>
