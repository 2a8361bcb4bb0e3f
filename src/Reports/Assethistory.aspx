<%@ Page Title="Asset History" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="Assethistory.aspx.cs" Inherits="AssetMobileApplication.Reports.Assethistory" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset History</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <table>
                <tr>
                    <td><asp:Label ID="Label2" runat="server" Text="Asset Code"></asp:Label></td>
                    <td><asp:DropDownList ID="ddlAssetCode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAssetCode_SelectedIndexChanged"></asp:DropDownList></td>
                    <td><asp:Label ID="Label3" runat="server" Text="Asset Name"></asp:Label></td>
                    <td><asp:DropDownList ID="ddlAssetName" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Label ID="Label5" runat="server" Text="Date (dd/MM/yyyy)"></asp:Label></td>
                    <td><asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox></td>
                </tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
    <%-- Filters the code does not read stay hidden. --%>
    <asp:Label ID="Label13" runat="server" Visible="false"></asp:Label><asp:TextBox ID="txtFromDates" runat="server" Visible="false"></asp:TextBox>
    <asp:Label ID="Label4" runat="server" Visible="false"></asp:Label><asp:DropDownList ID="ddlstageCode" runat="server" Visible="false"></asp:DropDownList>
    <asp:Label ID="Label1" runat="server" Visible="false"></asp:Label><asp:TextBox ID="txtToDate" runat="server" Visible="false"></asp:TextBox>
    <asp:Label ID="lblMethod" runat="server" Visible="false"></asp:Label><asp:DropDownList ID="ddlMethod" runat="server" Visible="false"></asp:DropDownList>
    <asp:Label ID="Label14" runat="server" Visible="false"></asp:Label><asp:DropDownList ID="ddlLocation" runat="server" Visible="false"></asp:DropDownList>
    <asp:Label ID="Label15" runat="server" Visible="false"></asp:Label><asp:DropDownList ID="ddlDepartment" runat="server" Visible="false"></asp:DropDownList>
    <asp:Label ID="Label17" runat="server" Visible="false"></asp:Label><asp:DropDownList ID="ddlBlockName" runat="server" Visible="false"></asp:DropDownList>
    <asp:Label ID="Label18" runat="server" Visible="false"></asp:Label><asp:DropDownList ID="ddlFloorName" runat="server" Visible="false"></asp:DropDownList>
    <asp:Label ID="Label19" runat="server" Visible="false"></asp:Label><asp:DropDownList ID="ddlRoom" runat="server" Visible="false"></asp:DropDownList>
    <asp:Label ID="Label20" runat="server" Visible="false"></asp:Label><asp:DropDownList ID="ddlCubical" runat="server" Visible="false"></asp:DropDownList>
    <asp:Label ID="Label16" runat="server" Visible="false"></asp:Label><asp:DropDownList ID="ddlEmployee" runat="server" Visible="false"></asp:DropDownList>
    <asp:Label ID="lblAuditCode" runat="server" Visible="false"></asp:Label><asp:DropDownList ID="ddlAuditCode" runat="server" Visible="false"></asp:DropDownList>
    <p>
        <asp:LinkButton ID="lnkLoad" runat="server" OnClick="lnkLoad_Click">Load</asp:LinkButton>
        <asp:LinkButton ID="lnkCancel" runat="server" OnClick="lnkCancel_Click">Cancel</asp:LinkButton>
        <asp:ImageButton ID="imgbtnExcelExport" runat="server" ImageUrl="~/images/excel.png" AlternateText="Export to Excel" OnClick="imgbtnExcelExport_Click" />
    </p>
    <asp:GridView ID="gvAssetDetails" runat="server" AutoGenerateColumns="true"></asp:GridView>
</asp:Content>
