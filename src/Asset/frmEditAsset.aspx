<%@ Page Title="Edit Asset" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmEditAsset.aspx.cs" Inherits="AssetMobileApplication.Asset.frmEditAsset" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Edit Asset</h3>
    <script type="text/javascript">
        function showpreviewNew(url) { }
    </script>
    <asp:Panel ID="Panel1" runat="server">
        <asp:Button ID="Tab1" runat="server" Text="Asset" OnClientClick="return false;" />
        <asp:Button ID="Tab2" runat="server" Text="Maintenance" OnClientClick="return false;" />
        <asp:Button ID="Tab3" runat="server" Text="Depreciation" OnClientClick="return false;" />
        <asp:Button ID="Tab4" runat="server" Text="Documents" OnClientClick="return false;" />
    </asp:Panel>
    <table>
        <tr><td><asp:Label ID="Label1" runat="server" Text="Asset Code"></asp:Label></td><td><asp:DropDownList ID="ddlAssetCode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAssetCode_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label2" runat="server" Text="Asset Name"></asp:Label></td><td><asp:TextBox ID="txtAssetName" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label3" runat="server" Text="Department"></asp:Label></td><td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label4" runat="server" Text="Category"></asp:Label></td><td><asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label6" runat="server" Text="Sub Category"></asp:Label></td><td><asp:DropDownList ID="ddlSubCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubCategory_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label5" runat="server" Text="Location"></asp:Label></td><td><asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label7" runat="server" Text="Class"></asp:Label></td><td><asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label9" runat="server" Text="Brand"></asp:Label></td><td><asp:DropDownList ID="ddlBrand" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label27" runat="server" Text="Block"></asp:Label></td><td><asp:DropDownList ID="ddlBlockName" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label28" runat="server" Text="Floor"></asp:Label></td><td><asp:DropDownList ID="ddlFloorName" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label29" runat="server" Text="Room"></asp:Label></td><td><asp:DropDownList ID="ddlRoomNo" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label8" runat="server" Text="Employee"></asp:Label></td><td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label38" runat="server" Text="Cubical"></asp:Label></td><td><asp:DropDownList ID="ddlCubical" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label10" runat="server" Text="Vendor"></asp:Label></td><td><asp:DropDownList ID="ddlVendor" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label11" runat="server" Text="Unit"></asp:Label></td><td><asp:TextBox ID="txtUnit" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label12" runat="server" Text="Unit Price"></asp:Label></td><td><asp:TextBox ID="txtUnitPrice" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label13" runat="server" Text="Purchase Price"></asp:Label></td><td><asp:TextBox ID="txtPurchasePrice" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label14" runat="server" Text="Model"></asp:Label></td><td><asp:TextBox ID="txtModel" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label15" runat="server" Text="Serial No"></asp:Label></td><td><asp:TextBox ID="txtSerial" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label16" runat="server" Text="Date Acquired (dd/MM/yyyy)"></asp:Label></td><td><asp:TextBox ID="txtDateAcquired" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label17" runat="server" Text="Status"></asp:Label></td><td><asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label32" runat="server" Text="Image"></asp:Label></td><td>
            <asp:Panel ID="Panel2" runat="server"><asp:Image ID="imgpreview" runat="server" AlternateText="" /></asp:Panel>
            <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate><asp:FileUpload ID="fuimage" runat="server" /></ContentTemplate></asp:UpdatePanel>
        </td></tr>
    </table>
    <h4>Maintenance</h4>
    <table>
        <tr><td><asp:Label ID="Label33" runat="server" Text="Maintenance Plan"></asp:Label></td><td>
            <asp:RadioButtonList ID="rbtMaintenancePlan" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Text="Warranty" Value="Warranty" Selected="True"></asp:ListItem>
                <asp:ListItem Text="Out of Warranty" Value="Out of Warranty"></asp:ListItem>
            </asp:RadioButtonList></td></tr>
        <tr><td><asp:Label ID="Label34" runat="server" Text="AMC Level"></asp:Label></td><td>
            <asp:DropDownList ID="ddlSelectAMClevel" runat="server">
                <asp:ListItem Text="Non-AMC" Value="Non-AMC"></asp:ListItem>
                <asp:ListItem Text="AMC" Value="AMC"></asp:ListItem>
            </asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label18" runat="server" Text="AMC Vendor"></asp:Label></td><td><asp:DropDownList ID="ddlAMCvendor" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label19" runat="server" Text="AMC Amount"></asp:Label></td><td><asp:TextBox ID="txtAMCamount" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label20" runat="server" Text="Start Date (dd/MM/yyyy)"></asp:Label></td><td><asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label21" runat="server" Text="End Date (dd/MM/yyyy)"></asp:Label></td><td><asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label35" runat="server" Text="Caution while warranty expires"></asp:Label></td><td>
            <asp:RadioButtonList ID="rbtWarrantyExpire" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Text="Yes" Value="Yes"></asp:ListItem>
                <asp:ListItem Text="No" Value="No" Selected="True"></asp:ListItem>
            </asp:RadioButtonList></td></tr>
        <tr><td><asp:Label ID="Label36" runat="server" Text="AMC Type"></asp:Label></td><td>
            <asp:RadioButtonList ID="rbtAMClevel" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Text="Comprehensive AMC" Value="Comprehensive AMC"></asp:ListItem>
                <asp:ListItem Text="Non-Comprehensive AMC" Value="Non-Comprehensive AMC" Selected="True"></asp:ListItem>
            </asp:RadioButtonList></td></tr>
    </table>
    <h4>Depreciation</h4>
    <table>
        <tr><td><asp:Label ID="Label22" runat="server" Text="Method"></asp:Label></td><td>
            <asp:DropDownList ID="ddlMethod" runat="server">
                <asp:ListItem Text="Straight Line" Value="Straight Line"></asp:ListItem>
                <asp:ListItem Text="Declining Balance" Value="Declining Balance"></asp:ListItem>
            </asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label23" runat="server" Text="Total Cost"></asp:Label></td><td><asp:TextBox ID="txtTotalCost" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label24" runat="server" Text="Useful Life (years)"></asp:Label></td><td><asp:TextBox ID="txtUsefulLife" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label25" runat="server" Text="Salvage Value"></asp:Label></td><td><asp:TextBox ID="txtSalvageValue" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label26" runat="server" Text="Rate of Depreciation (%)"></asp:Label></td><td><asp:TextBox ID="txtRateofDepreciation" runat="server"></asp:TextBox></td></tr>
    </table>
    <h4>Documents</h4>
    <table>
        <tr><td><asp:Label ID="lblDocument1" runat="server" Text="Document 1"></asp:Label></td><td><asp:TextBox ID="txtDocument1" runat="server"></asp:TextBox>
            <asp:LinkButton ID="lnkDownload1" runat="server" OnClick="lnkDownload_Click1">Download</asp:LinkButton>
            <asp:LinkButton ID="lnkDelete1" runat="server" OnClick="lnkDelete_Click1">Delete</asp:LinkButton></td>
            <td><asp:Panel ID="Panel3" runat="server"><asp:UpdatePanel ID="pdfpreview1" runat="server"><ContentTemplate><asp:FileUpload ID="FileUpload1" runat="server" /></ContentTemplate></asp:UpdatePanel></asp:Panel></td></tr>
        <tr><td><asp:Label ID="lblDocument2" runat="server" Text="Document 2"></asp:Label></td><td><asp:TextBox ID="txtDocument2" runat="server"></asp:TextBox>
            <asp:LinkButton ID="lnkDownload2" runat="server" OnClick="lnkDownload_Click2">Download</asp:LinkButton>
            <asp:LinkButton ID="lnkDelete2" runat="server" OnClick="lnkDelete_Click2">Delete</asp:LinkButton></td>
            <td><asp:Panel ID="Panel4" runat="server"><asp:UpdatePanel ID="pdfpreview2" runat="server"><ContentTemplate><asp:FileUpload ID="FileUpload2" runat="server" /></ContentTemplate></asp:UpdatePanel></asp:Panel></td></tr>
        <tr><td><asp:Label ID="lblDocument3" runat="server" Text="Document 3"></asp:Label></td><td><asp:TextBox ID="txtDocument3" runat="server"></asp:TextBox>
            <asp:LinkButton ID="lnkDownload3" runat="server" OnClick="lnkDownload_Click3">Download</asp:LinkButton>
            <asp:LinkButton ID="lnkDelete3" runat="server" OnClick="lnkDelete_Click3">Delete</asp:LinkButton></td>
            <td><asp:Panel ID="Panel5" runat="server"><asp:UpdatePanel ID="pdfpreview3" runat="server"><ContentTemplate><asp:FileUpload ID="FileUpload3" runat="server" /></ContentTemplate></asp:UpdatePanel></asp:Panel></td></tr>
        <tr><td><asp:Label ID="lblDocument4" runat="server" Text="Document 4"></asp:Label></td><td><asp:TextBox ID="txtDocument4" runat="server"></asp:TextBox>
            <asp:LinkButton ID="lnkDownload4" runat="server" OnClick="lnkDownload_Click4">Download</asp:LinkButton>
            <asp:LinkButton ID="lnkDelete4" runat="server" OnClick="lnkDelete_Click4">Delete</asp:LinkButton></td>
            <td><asp:Panel ID="Panel6" runat="server"><asp:UpdatePanel ID="pdfpreview4" runat="server"><ContentTemplate><asp:FileUpload ID="FileUpload4" runat="server" /></ContentTemplate></asp:UpdatePanel></asp:Panel></td></tr>
        <tr><td><asp:Label ID="lblDocument5" runat="server" Text="Document 5"></asp:Label></td><td><asp:TextBox ID="txtDocument5" runat="server"></asp:TextBox>
            <asp:LinkButton ID="lnkDownload5" runat="server" OnClick="lnkDownload_Click5">Download</asp:LinkButton>
            <asp:LinkButton ID="lnkDelete5" runat="server" OnClick="lnkDelete_Click5">Delete</asp:LinkButton></td>
            <td><asp:Panel ID="Panel7" runat="server"><asp:UpdatePanel ID="pdfpreview5" runat="server"><ContentTemplate><asp:FileUpload ID="FileUpload5" runat="server" /></ContentTemplate></asp:UpdatePanel></asp:Panel></td></tr>
    </table>
    <asp:LinkButton ID="lnkSave" runat="server" OnClick="lnkSave_Click">Save</asp:LinkButton>
    <asp:HiddenField ID="hidtxtAssetCode" runat="server" />
    <asp:HiddenField ID="hdnCheck" runat="server" Value="0" />
</asp:Content>
