<%@ Page Title="Asset Disposal" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetDisposal.aspx.cs" Inherits="AssetMobileApplication.AssetManagement.frmAssetDisposal" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        // Asset codes while typing, from the page method SearchAssetCodeForAssetDisposal ("code|code").
        function fncAssetCodeList(box) {
            if (box.value.length < 1) { return; }
            PageMethods.SearchAssetCodeForAssetDisposal(box.value, function (r) {
                var list = document.getElementById('lstAssetCodes');
                list.innerHTML = '';
                for (var i = 0; i < r.length; i++) {
                    var o = document.createElement('option');
                    o.value = r[i].split('|')[1];
                    list.appendChild(o);
                }
            });
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Disposal</h3>
    <p>
        <asp:Label ID="Label2" runat="server" Text="Asset Code"></asp:Label>
        <asp:TextBox ID="txtAssetCode" runat="server" list="lstAssetCodes" autocomplete="off" onkeyup="fncAssetCodeList(this)"></asp:TextBox>
        <datalist id="lstAssetCodes"></datalist>
        <asp:Button ID="btnFetchAssetDetails" runat="server" Text="Fetch" OnClick="btnFetchAssetDetails_Click" />
        <asp:LinkButton ID="lnkClear" runat="server" OnClientClick="window.location.href = window.location.href; return false;">Clear</asp:LinkButton>
    </p>
    <asp:Label ID="lblAssetDetails" runat="server" Text="Asset Details" Font-Bold="true"></asp:Label>
    <table>
        <tr><td><asp:Label ID="Label1" runat="server" Text="Asset Name"></asp:Label></td><td><asp:TextBox ID="txtAssetName" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label3" runat="server" Text="Department"></asp:Label></td><td><asp:TextBox ID="txtDepartment" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label4" runat="server" Text="Category"></asp:Label></td><td><asp:TextBox ID="txtCategory" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label5" runat="server" Text="Employee"></asp:Label></td><td><asp:TextBox ID="txtEmployee" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label6" runat="server" Text="Sub Category"></asp:Label></td><td><asp:TextBox ID="txtSubCategory" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label7" runat="server" Text="Class"></asp:Label></td><td><asp:TextBox ID="txtClass" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label8" runat="server" Text="Status"></asp:Label></td><td><asp:TextBox ID="txtStatus" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label9" runat="server" Text="Brand"></asp:Label></td><td><asp:TextBox ID="txtBrand" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label10" runat="server" Text="Vendor"></asp:Label></td><td><asp:TextBox ID="txtVendor" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label11" runat="server" Text="Model"></asp:Label></td><td><asp:TextBox ID="txtModel" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label12" runat="server" Text="Serial No"></asp:Label></td><td><asp:TextBox ID="txtSerial" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label13" runat="server" Text="Date Acquired"></asp:Label></td><td><asp:TextBox ID="txtDateAcquired" runat="server"></asp:TextBox></td></tr>
    </table>
    <asp:Label ID="lblAssetDisposalDetails" runat="server" Text="Asset Disposal Details" Font-Bold="true"></asp:Label>
    <table>
        <tr><td><asp:Label ID="Label14" runat="server" Text="Disposed By"></asp:Label></td><td><asp:DropDownList ID="ddlDisposedBy" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label15" runat="server" Text="Disposal Date (dd/MM/yyyy)"></asp:Label></td><td><asp:TextBox ID="txtDisposalDate" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label16" runat="server" Text="Disposal Price"></asp:Label></td><td><asp:TextBox ID="txtDisposalPrice" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label23" runat="server" Text="Remarks"></asp:Label></td><td><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label17" runat="server" Text="Document"></asp:Label></td><td><asp:FileUpload ID="FileUpload1" runat="server" /></td></tr>
    </table>
    <asp:UpdatePanel ID="pdfpreview2" runat="server">
        <ContentTemplate>
            <asp:Panel ID="Panel4" runat="server"></asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:LinkButton ID="lnkSave" runat="server" OnClick="lnkSave_Click">Save</asp:LinkButton>
    <asp:LinkButton ID="lnkCancel" runat="server" OnClientClick="window.location.href = window.location.href; return false;">Cancel</asp:LinkButton>
</asp:Content>
