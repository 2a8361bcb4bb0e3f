<%@ Page Title="Asset" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmMainPage.aspx.cs" Inherits="AssetMobileApplication.Asset.frmMainPage" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        // The image dialog: the page method GetImage answers the asset's image as base64.
        function fncShowImage() {
            var code = document.getElementById('<%= txtAssetCodeScan.ClientID %>').value;
            PageMethods.GetImage(code, function (list) {
                document.getElementById('imgDialog').src = (list && list.length > 0) ? 'data:image/png;base64,' + list[0] : '';
                document.getElementById('divImageDialog').style.display = 'block';
            });
            return false;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset</h3>
    <div id="div_Top" runat="server">
        <asp:Label ID="Label1" runat="server" Text="Asset Code"></asp:Label>
        <asp:TextBox ID="txtAssetCodeScan" runat="server"></asp:TextBox>
        <asp:LinkButton ID="lnkAssetCodeScan" runat="server" OnClick="lnkAssetCodeScan_Click">Search</asp:LinkButton>
    </div>
    <asp:Panel ID="Panel1" runat="server">
    <div id="divAssetDetails" runat="server" style="display:none">
        <asp:Button ID="Tab1" runat="server" Text="Asset" OnClientClick="return false;" />
        <asp:Button ID="Tab2" runat="server" Text="Maintenance" OnClientClick="return false;" />
        <asp:Button ID="Tab3" runat="server" Text="Depreciation" OnClientClick="return false;" />
        <asp:Button ID="Tab4" runat="server" Text="Documents" OnClientClick="return false;" />
        <asp:Panel ID="Panel2" runat="server">
            <asp:Image ID="imgpreview" runat="server" AlternateText="" />
            <a href="#" onclick="return fncShowImage();">View image</a>
            <div id="divImageDialog" style="display:none"><img id="imgDialog" alt="" src="" />
                <a href="#" onclick="document.getElementById('divImageDialog').style.display='none'; return false;">Close</a></div>
        </asp:Panel>
        <table>
            <tr><td>Asset Name</td><td><asp:Label ID="lblAssetName" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label5" runat="server" Text="Department"></asp:Label></td><td><asp:Label ID="lblDepartment" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label17" runat="server" Text="Category"></asp:Label></td><td><asp:Label ID="lblCategory" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label21" runat="server" Text="Sub Category"></asp:Label></td><td><asp:Label ID="lblSubCategory" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label25" runat="server" Text="Location"></asp:Label></td><td><asp:Label ID="lblLocation" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label27" runat="server" Text="Block"></asp:Label></td><td><asp:Label ID="lblBlock" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label29" runat="server" Text="Floor"></asp:Label></td><td><asp:Label ID="lblFloor" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label31" runat="server" Text="Room"></asp:Label></td><td><asp:Label ID="lblRoom" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label33" runat="server" Text="Class"></asp:Label></td><td><asp:Label ID="lblClass" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label35" runat="server" Text="Employee"></asp:Label></td><td><asp:Label ID="lblEmployee" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label37" runat="server" Text="Brand"></asp:Label></td><td><asp:Label ID="lblBrand" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label26" runat="server" Text="Cubical"></asp:Label></td><td><asp:Label ID="lblCubic" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label7" runat="server" Text="Vendor"></asp:Label></td><td><asp:Label ID="lblVendor" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label8" runat="server" Text="Model"></asp:Label></td><td><asp:Label ID="lblModel" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label10" runat="server" Text="Serial No"></asp:Label></td><td><asp:Label ID="lblSerial" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label3" runat="server" Text="Date Acquired"></asp:Label></td><td><asp:Label ID="lblDateAcquired" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label9" runat="server" Text="Status"></asp:Label></td><td><asp:Label ID="lblStatus" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label2" runat="server" Text="Unit"></asp:Label></td><td><asp:Label ID="lblUnit" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label4" runat="server" Text="Unit Price"></asp:Label></td><td><asp:Label ID="lblUnitPrice" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label6" runat="server" Text="Purchase Price"></asp:Label></td><td><asp:Label ID="lblPurchasePrice" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label11" runat="server" Text="Warranty Start Date"></asp:Label></td><td><asp:Label ID="lblWarrantyStartDate" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label13" runat="server" Text="Warranty End Date"></asp:Label></td><td><asp:Label ID="lblWarrantyEndDate" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label15" runat="server" Text="Caution while warranty expires"></asp:Label></td><td><asp:Label ID="lblCautionwhileWarrantyExpires" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label12" runat="server" Text="AMC Level"></asp:Label></td><td><asp:Label ID="lblAMClevel" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label16" runat="server" Text="AMC Vendor"></asp:Label></td><td><asp:Label ID="lblAMCVendor" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label18" runat="server" Text="AMC Amount"></asp:Label></td><td><asp:Label ID="lblAMCAmount" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label20" runat="server" Text="AMC Start Date"></asp:Label></td><td><asp:Label ID="lblAMCStartDate" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label22" runat="server" Text="AMC End Date"></asp:Label></td><td><asp:Label ID="lblAMCEndDate" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label24" runat="server" Text="AMC Type"></asp:Label></td><td><asp:Label ID="lblAMCType" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="Label14" runat="server" Text="Rate of Depreciation"></asp:Label></td><td><asp:Label ID="lblRateDep" runat="server"></asp:Label></td></tr>
        </table>
        <asp:Label ID="Label30" runat="server" Text="Label print"></asp:Label>
        <asp:Label ID="Label19" runat="server" Text="Printer"></asp:Label>
        <asp:DropDownList ID="ddlPrinterName" runat="server"></asp:DropDownList>
        <asp:Label ID="Label23" runat="server" Text="Template"></asp:Label>
        <asp:DropDownList ID="ddlTemplate" runat="server"></asp:DropDownList>
        <asp:LinkButton ID="lnkPrint" runat="server" OnClick="lnkPrint_Click">Print</asp:LinkButton>
        <asp:LinkButton ID="lnkServiceType" runat="server" OnClick="lnkServiceType_Click">Service History</asp:LinkButton>
        <table>
            <tr><td><asp:Label ID="lblDocument1" runat="server" Text="Document 1"></asp:Label></td><td><asp:TextBox ID="txtDocument1" runat="server"></asp:TextBox></td><td><asp:LinkButton ID="lnkDownload1" runat="server" OnClick="lnkDownload_Click1">Download</asp:LinkButton></td></tr>
            <tr><td><asp:Label ID="lblDocument2" runat="server" Text="Document 2"></asp:Label></td><td><asp:TextBox ID="txtDocument2" runat="server"></asp:TextBox></td><td><asp:LinkButton ID="lnkDownload2" runat="server" OnClick="lnkDownload_Click2">Download</asp:LinkButton></td></tr>
            <tr><td><asp:Label ID="lblDocument3" runat="server" Text="Document 3"></asp:Label></td><td><asp:TextBox ID="txtDocument3" runat="server"></asp:TextBox></td><td><asp:LinkButton ID="lnkDownload3" runat="server" OnClick="lnkDownload_Click3">Download</asp:LinkButton></td></tr>
            <tr><td><asp:Label ID="lblDocument4" runat="server" Text="Document 4"></asp:Label></td><td><asp:TextBox ID="txtDocument4" runat="server"></asp:TextBox></td><td><asp:LinkButton ID="lnkDownload4" runat="server" OnClick="lnkDownload_Click4">Download</asp:LinkButton></td></tr>
            <tr><td><asp:Label ID="lblDocument5" runat="server" Text="Document 5"></asp:Label></td><td><asp:TextBox ID="txtDocument5" runat="server"></asp:TextBox></td><td><asp:LinkButton ID="lnkDownload5" runat="server" OnClick="lnkDownload_Click5">Download</asp:LinkButton></td></tr>
        </table>
    </div>
    </asp:Panel>
    <asp:HiddenField ID="hdnCheck" runat="server" Value="0" />
</asp:Content>
