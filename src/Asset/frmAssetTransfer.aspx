<%@ Page Title="Asset Transfer" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetTransfer.aspx.cs" Inherits="AssetMobileApplication.Asset.frmAssetTransfer" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Transfer</h3>
    <table>
        <tr><td><asp:Label ID="Label1" runat="server" Text="Asset Code"></asp:Label></td>
            <td><asp:TextBox ID="txtAssetCode" runat="server"></asp:TextBox>
                <asp:LinkButton ID="lnkAssetCodeScan" runat="server" Text="Scan" OnClick="lnkAssetCodeScan_Click"></asp:LinkButton></td></tr>
        <tr><td><asp:Label ID="Label5" runat="server" Text="Location"></asp:Label></td><td><asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label3" runat="server" Text="Department"></asp:Label></td><td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label8" runat="server" Text="Employee"></asp:Label></td><td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label2" runat="server" Text="Block"></asp:Label></td><td><asp:DropDownList ID="ddlBlockName" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label4" runat="server" Text="Floor"></asp:Label></td><td><asp:DropDownList ID="ddlFloorName" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label6" runat="server" Text="Room"></asp:Label></td><td><asp:DropDownList ID="ddlRoomNo" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label9" runat="server" Text="Assigned By"></asp:Label></td><td><asp:DropDownList ID="ddlAssignedBy" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label11" runat="server" Text="Assigned Date (dd/MM/yyyy)"></asp:Label></td><td><asp:TextBox ID="txtAssignedDate" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label10" runat="server" Text="Comments"></asp:Label></td><td><asp:TextBox ID="txtComments" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
    </table>
    <asp:LinkButton ID="lnkTransfer" runat="server" Text="Transfer" OnClick="lnkTransfer_Click"></asp:LinkButton>
</asp:Content>
