<%@ Page Title="Asset Disposal Report" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetDisposalRpt.aspx.cs" Inherits="AssetMobileApplication.Reports.frmAssetDisposalRpt" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Disposal Report</h3>
    <table>
        <tr>
            <td><asp:Label ID="Label13" runat="server" Text="From Date (dd/MM/yyyy)"></asp:Label></td>
            <td><asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label1" runat="server" Text="To Date (dd/MM/yyyy)"></asp:Label></td>
            <td><asp:TextBox ID="txtToDate" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label14" runat="server" Text="Location"></asp:Label></td>
            <td><asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label15" runat="server" Text="Department"></asp:Label></td>
            <td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label17" runat="server" Text="Block"></asp:Label></td>
            <td><asp:DropDownList ID="ddlBlockName" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label18" runat="server" Text="Floor"></asp:Label></td>
            <td><asp:DropDownList ID="ddlFloorName" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label19" runat="server" Text="Room"></asp:Label></td>
            <td><asp:DropDownList ID="ddlRoom" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label20" runat="server" Text="Cubical"></asp:Label></td>
            <td><asp:DropDownList ID="ddlCubical" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label16" runat="server" Text="Employee"></asp:Label></td>
            <td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td>
        </tr>
    </table>
    <p>
        <asp:LinkButton ID="lnkLoad" runat="server" OnClick="lnkLoad_Click">Load</asp:LinkButton>
        <asp:LinkButton ID="lnkCancel" runat="server" OnClientClick="location.href='frmAssetDisposalRpt.aspx'; return false;">Cancel</asp:LinkButton>
        <asp:ImageButton ID="btnExcelExport" runat="server" ImageUrl="~/images/excel.png" AlternateText="Export to Excel" OnClick="btnExcelExport_Click" />
    </p>
    <asp:GridView ID="gvAssetDetails" runat="server" AutoGenerateColumns="true"></asp:GridView>
</asp:Content>
