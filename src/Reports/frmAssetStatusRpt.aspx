<%@ Page Title="Asset Status Report" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetStatusRpt.aspx.cs" Inherits="AssetMobileApplication.Reports.frmAssetStatusReport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Status Report</h3>
    <table>
        <tr>
            <td><asp:Label ID="Label14" runat="server" Text="Location"></asp:Label></td>
            <td><asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label15" runat="server" Text="Department"></asp:Label></td>
            <td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label16" runat="server" Text="Employee"></asp:Label></td>
            <td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label1" runat="server" Text="Brand"></asp:Label></td>
            <td><asp:DropDownList ID="ddlBrand" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label17" runat="server" Text="Category"></asp:Label></td>
            <td><asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label18" runat="server" Text="Sub Category"></asp:Label></td>
            <td><asp:DropDownList ID="ddlSubCategory" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label19" runat="server" Text="Vendor"></asp:Label></td>
            <td><asp:DropDownList ID="ddlVendor" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label2" runat="server" Text="Room"></asp:Label></td>
            <td><asp:DropDownList ID="ddlRoom" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label3" runat="server" Text="Status"></asp:Label></td>
            <td><asp:DropDownList ID="ddlStatus" runat="server">
                <asp:ListItem Value="">--Select--</asp:ListItem>
                <asp:ListItem Value="1">In Use</asp:ListItem>
                <asp:ListItem Value="2">In Stock</asp:ListItem>
                <asp:ListItem Value="3">Under Repair</asp:ListItem>
                <asp:ListItem Value="4">Disposed</asp:ListItem>
            </asp:DropDownList></td>
        </tr>
    </table>
    <p>
        <asp:LinkButton ID="lnkLoad" runat="server" OnClick="lnkLoad_Click">Load</asp:LinkButton>
        <asp:LinkButton ID="lnkCancel" runat="server" OnClick="lnkCancel_Click">Cancel</asp:LinkButton>
        <asp:ImageButton ID="btnExcelExport" runat="server" ImageUrl="~/images/excel.png" AlternateText="Export to Excel" OnClick="btnExcelExport_Click" />
    </p>
    <asp:GridView ID="gvAssetDetails" runat="server" AutoGenerateColumns="true"></asp:GridView>
</asp:Content>
