<%@ Page Title="Asset Assign" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetAssign.aspx.cs" Inherits="AssetMobileApplication.AssetManagement.frmAssetAssign" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        // Asset codes while typing, from the page method GetAssetCodeForAssetAssigning ("code|code").
        function fncAssetCodeList(box) {
            if (box.value.length < 1) { return; }
            PageMethods.GetAssetCodeForAssetAssigning(box.value, function (r) {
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
    <h3>Asset Assign</h3>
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
    <asp:Label ID="lblAssetAssigningDetails" runat="server" Text="Asset Assigning Details" Font-Bold="true"></asp:Label>
    <div id="divlblAssetAssignment" runat="server" visible="false">
        <asp:Label ID="lblAssetAssignment" runat="server"></asp:Label>
    </div>
    <table>
        <tr><td><asp:Label ID="Label14" runat="server" Text="Employee"></asp:Label></td>
            <td><asp:DropDownList ID="ddlEmployee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlEmployee_SelectedIndexChanged"></asp:DropDownList></td>
            <td><asp:Label ID="Label15" runat="server" Text="Department"></asp:Label></td><td><asp:TextBox ID="ddlDepartment" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label16" runat="server" Text="Location"></asp:Label></td><td><asp:TextBox ID="ddlLocation" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label17" runat="server" Text="Block"></asp:Label></td><td><asp:TextBox ID="ddlBlockName" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label18" runat="server" Text="Floor"></asp:Label></td><td><asp:TextBox ID="ddlFloorName" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label19" runat="server" Text="Room"></asp:Label></td><td><asp:TextBox ID="ddlRoom" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label20" runat="server" Text="Cubical"></asp:Label></td><td><asp:TextBox ID="ddlCubical" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label21" runat="server" Text="Assigned By"></asp:Label></td><td><asp:DropDownList ID="ddlAssignedBy" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label22" runat="server" Text="Assigned Date (dd/MM/yyyy)"></asp:Label></td><td><asp:TextBox ID="txtAssignedDate" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label23" runat="server" Text="Due Date (dd/MM/yyyy)"></asp:Label></td><td><asp:TextBox ID="txtDueDate" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label24" runat="server" Text="Comments"></asp:Label></td><td colspan="3"><asp:TextBox ID="txtComments" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
    </table>
    <asp:LinkButton ID="lnkAssign" runat="server" OnClick="lnkAssign_Click">Assign</asp:LinkButton>
    <asp:LinkButton ID="lnkCancel" runat="server" OnClick="lnkCancel_Click">Cancel</asp:LinkButton>
    <asp:HiddenField ID="hiddepartmentIds" runat="server" />
    <asp:HiddenField ID="hidlocationId" runat="server" />
    <asp:HiddenField ID="hidblockId" runat="server" />
    <asp:HiddenField ID="hidfloorId" runat="server" />
    <asp:HiddenField ID="hidroomId" runat="server" />
    <asp:HiddenField ID="hidcubicalId" runat="server" />
</asp:Content>
