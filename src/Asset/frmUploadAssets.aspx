<%@ Page Title="Upload Assets" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmUploadAssets.aspx.cs" Inherits="AssetMobileApplication.Asset.frmUploadAssets" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Upload Assets</h3>
    <asp:Label ID="Label2" runat="server" Text="Excel file (.xlsx)"></asp:Label>
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <asp:LinkButton ID="butload" runat="server" OnClick="butload_Click">Load</asp:LinkButton>
    <br />
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
        <asp:GridView ID="gvItemupload" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="10" OnPageIndexChanging="gvItemupload_PageIndexChanging"></asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:LinkButton ID="lnkUpload" runat="server" OnClick="lnkUpload_Click">Upload</asp:LinkButton>
        <asp:LinkButton ID="lnkClear" runat="server" OnClick="lnkClear_Click">Clear</asp:LinkButton>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
