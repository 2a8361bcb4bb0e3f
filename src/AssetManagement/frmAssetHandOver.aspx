<%@ Page Title="Asset Hand Over" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetHandOver.aspx.cs" Inherits="AssetMobileApplication.AssetManagement.frmAssetHandOver" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Hand Over</h3>
    <p>
        <asp:Label ID="Label15" runat="server" Text="Employee"></asp:Label>
        <asp:DropDownList ID="ddlEmployee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlEmployee_SelectedIndexChanged"></asp:DropDownList>
    </p>
    <asp:Label ID="lblEmployeeDetails" runat="server" Text="Employee Details" Font-Bold="true"></asp:Label>
    <table>
        <tr><td><asp:Label ID="Label1" runat="server" Text="First Name"></asp:Label></td><td><asp:TextBox ID="txtFirstName" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label3" runat="server" Text="Last Name"></asp:Label></td><td><asp:TextBox ID="txtLastName" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label4" runat="server" Text="Designation"></asp:Label></td><td><asp:TextBox ID="txtDesignation" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label7" runat="server" Text="Department"></asp:Label></td><td><asp:TextBox ID="txtDepartment" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label2" runat="server" Text="Email"></asp:Label></td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label5" runat="server" Text="Extension No"></asp:Label></td><td><asp:TextBox ID="txtExtensionNo" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label6" runat="server" Text="Work Phone"></asp:Label></td><td><asp:TextBox ID="txtWorkPhone" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label8" runat="server" Text="Contact No"></asp:Label></td><td><asp:TextBox ID="txtContactNo" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label9" runat="server" Text="Location"></asp:Label></td><td><asp:TextBox ID="txtLocation" runat="server"></asp:TextBox></td></tr>
    </table>
    <asp:GridView ID="gvAssetDetails" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvAssetDetails_RowDataBound">
        <Columns>
            <asp:BoundField DataField="AssetCode" HeaderText="Asset Code" />
            <asp:BoundField DataField="AssetName" HeaderText="Asset Name" />
            <asp:BoundField DataField="AssignedDate" HeaderText="Assigned Date" />
            <asp:TemplateField HeaderText="Returned">
                <ItemTemplate><asp:CheckBox ID="IsReturned" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Status">
                <ItemTemplate><asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Label ID="lblAssetHandOverDetails" runat="server" Text="Hand Over Details" Font-Bold="true"></asp:Label>
    <table>
        <tr><td><asp:Label ID="Label10" runat="server" Text="Checked By"></asp:Label></td><td><asp:DropDownList ID="ddlCheckedBy" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label11" runat="server" Text="Hand Over Date (dd/MM/yyyy)"></asp:Label></td><td><asp:TextBox ID="txtHandOverDate" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label12" runat="server" Text="Remarks"></asp:Label></td><td><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            <td><asp:Label ID="Label19" runat="server" Text="Document"></asp:Label></td><td><asp:FileUpload ID="FileUpload1" runat="server" /></td></tr>
    </table>
    <asp:UpdatePanel ID="pdfpreview2" runat="server">
        <ContentTemplate>
            <asp:Panel ID="Panel4" runat="server"></asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:LinkButton ID="lnkSave" runat="server" OnClick="lnkSave_Click">Save</asp:LinkButton>
    <asp:LinkButton ID="lnkCancel" runat="server" OnClientClick="window.location.href = window.location.href; return false;">Cancel</asp:LinkButton>
</asp:Content>
