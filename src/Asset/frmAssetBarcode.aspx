<%@ Page Title="Asset Barcode" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetBarcode.aspx.cs" Inherits="AssetMobileApplication.Asset.frmAssetBarcode" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Barcode</h3>
    <asp:UpdatePanel ID="Updatepanel1" runat="server"><ContentTemplate>
        <table>
            <tr><td><asp:Label ID="Label14" runat="server" Text="Department"></asp:Label></td><td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td>
                <td><asp:Label ID="Label15" runat="server" Text="Category"></asp:Label></td><td><asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="Label17" runat="server" Text="Sub Category"></asp:Label></td><td><asp:DropDownList ID="ddlSubCategory" runat="server"></asp:DropDownList></td>
                <td><asp:Label ID="Label18" runat="server" Text="Location"></asp:Label></td><td><asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="Label19" runat="server" Text="Employee"></asp:Label></td><td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="Label5" runat="server" Text="From Asset"></asp:Label></td><td><asp:DropDownList ID="ddlFromAsset" runat="server"></asp:DropDownList></td>
                <td><asp:Label ID="Label6" runat="server" Text="To Asset"></asp:Label></td><td><asp:DropDownList ID="ddlToAsset" runat="server"></asp:DropDownList></td></tr>
        </table>
        <asp:LinkButton ID="lnkLoad" runat="server" OnClick="lnkLoad_Click">Load</asp:LinkButton>
        <asp:LinkButton ID="lnkCancel" runat="server" OnClick="lnkCancel_Click">Cancel</asp:LinkButton>
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel5" runat="server"><ContentTemplate>
        <asp:GridView ID="gvAssetDetails" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAll_CheckedChanged" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelect_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AssetCode" HeaderText="Asset Code" />
                <asp:BoundField DataField="AssetName" HeaderText="Asset Name" />
                <asp:BoundField DataField="SubCategory" HeaderText="Sub Category" />
                <asp:BoundField DataField="LocationName" HeaderText="Location" />
                <asp:BoundField DataField="SerialNo" HeaderText="Serial No" />
            </Columns>
        </asp:GridView>
        <asp:Label ID="Label7" runat="server" Text="Printer"></asp:Label>
        <asp:DropDownList ID="ddlPrinter" runat="server"></asp:DropDownList>
        <asp:LinkButton ID="butPrint" runat="server" OnClick="butPrint_Click">Print</asp:LinkButton>
        <asp:HiddenField ID="hdnXmlvalue" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
