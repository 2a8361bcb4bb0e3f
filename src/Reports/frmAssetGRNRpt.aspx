<%@ Page Title="Asset GRN Report" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetGRNRpt.aspx.cs" Inherits="AssetMobileApplication.Reports.frmAssetGRNRpt" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3><asp:Label ID="lblGRNDetails" runat="server" Text="Asset GRN Report"></asp:Label></h3>
    <p>
        <asp:ImageButton ID="btnExcelExport" runat="server" ImageUrl="~/images/excel.png" AlternateText="Export to Excel" OnClick="btnExcelExport_Click" />
    </p>
    <asp:GridView ID="gvAssetDetails" runat="server" AutoGenerateColumns="true"></asp:GridView>
</asp:Content>
