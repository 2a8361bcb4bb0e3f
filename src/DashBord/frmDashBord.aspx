<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmDashBord.aspx.cs" Inherits="AssetMobileApplication.DashBord.frmDashBord" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Dashboard</h3>
    <table>
        <tr><td>Total Assets</td><td><asp:Label ID="lblTotalAssets" runat="server" Text="0"></asp:Label></td></tr>
        <tr><td>Assigned Assets</td><td><asp:Label ID="lblAssignedAssets" runat="server" Text="0"></asp:Label></td></tr>
        <tr><td>Unassigned Assets</td><td><asp:Label ID="lblUnassignedAssets" runat="server" Text="0"></asp:Label></td></tr>
        <tr><td>Total Asset Cost</td><td><asp:Label ID="lblTotalAssetCosts" runat="server" Text="0"></asp:Label></td></tr>
        <tr><td>Vendors</td><td><asp:Label ID="lblTotalVendors" runat="server" Text="0"></asp:Label></td></tr>
        <tr><td>Employees</td><td><asp:Label ID="lblTotalEmployee" runat="server" Text="0"></asp:Label></td></tr>
        <tr><td>Locations</td><td><asp:Label ID="lblTotalLocations" runat="server" Text="0"></asp:Label></td></tr>
    </table>
    <h4>Assets by sub-category</h4>
    <asp:GridView ID="gvSubcategories" runat="server" AutoGenerateColumns="true"></asp:GridView>
</asp:Content>
