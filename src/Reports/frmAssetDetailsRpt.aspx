<%@ Page Title="Asset Details Report" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetDetailsRpt.aspx.cs" Inherits="AssetMobileApplication.Reports.frmAssetDetailsRpt" %>
<%@ Register Src="~/UserControls/PaginationUserControls.ascx" TagPrefix="uc" TagName="Pager" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Details Report</h3>
    <table>
        <tr>
            <td><asp:Label ID="Label3" runat="server" Text="Department"></asp:Label></td>
            <td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label4" runat="server" Text="Category"></asp:Label></td>
            <td><asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label6" runat="server" Text="Sub Category"></asp:Label></td>
            <td><asp:DropDownList ID="ddlSubCategory" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label5" runat="server" Text="Location"></asp:Label></td>
            <td><asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label7" runat="server" Text="Class"></asp:Label></td>
            <td><asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label8" runat="server" Text="Employee"></asp:Label></td>
            <td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label9" runat="server" Text="Brand"></asp:Label></td>
            <td><asp:DropDownList ID="ddlBrand" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label10" runat="server" Text="Vendor"></asp:Label></td>
            <td><asp:DropDownList ID="ddlVendor" runat="server"></asp:DropDownList></td>
        </tr>
    </table>
    <p>
        <asp:LinkButton ID="lnkReport" runat="server" OnClick="lnkReport_Click">Report</asp:LinkButton>
        <asp:LinkButton ID="lnkClear" runat="server" OnClick="lnkClear_Click">Clear</asp:LinkButton>
    </p>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:GridView ID="gvAssetDetails" runat="server" AutoGenerateColumns="true"></asp:GridView>
            <uc:Pager ID="AssetDetailsPagination" runat="server" Visible="false" OnPaginationButtonClick="AssetDetails_PaginationButtonClick" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
