<%@ Page Title="Asset AMC Report" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetAMCRpt.aspx.cs" Inherits="AssetMobileApplication.Reports.frmAssetAMCRpt" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset AMC Report</h3>
    <table>
        <tr>
            <td><asp:Label ID="Label2" runat="server" Text="Asset Code"></asp:Label></td>
            <td><asp:DropDownList ID="ddlAssetCode" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label13" runat="server" Text="From Date (dd/MM/yyyy)"></asp:Label></td>
            <td><asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label1" runat="server" Text="To Date (dd/MM/yyyy)"></asp:Label></td>
            <td><asp:TextBox ID="txtToDate" runat="server"></asp:TextBox></td>
        </tr>
    </table>
    <p>
        <asp:LinkButton ID="lnkLoad" runat="server" OnClick="lnkLoad_Click">Load</asp:LinkButton>
        <asp:LinkButton ID="lnkCancel" runat="server" OnClick="lnkCancel_Click">Cancel</asp:LinkButton>
        <asp:ImageButton ID="btnExcelExport" runat="server" ImageUrl="~/images/excel.png" AlternateText="Export to Excel" OnClick="btnExcelExport_Click" />
    </p>
    <asp:GridView ID="gvAssetDetails" runat="server" AutoGenerateColumns="true"></asp:GridView>
</asp:Content>
