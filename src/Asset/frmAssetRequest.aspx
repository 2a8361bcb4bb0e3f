<%@ Page Title="Asset Request" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetRequest.aspx.cs" Inherits="AssetMobileApplication.Asset.frmAssetRequest" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Request</h3>
    <table>
        <tr><td><asp:Label ID="Label1" runat="server" Text="Request Id"></asp:Label></td><td><asp:TextBox ID="txtRequestId" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label2" runat="server" Text="Asset Name"></asp:Label></td>
            <td><asp:TextBox ID="txtAssetName" runat="server"></asp:TextBox>
                <asp:LinkButton ID="lnkAssetCodeScan" runat="server" Text="Check" OnClick="lnkAssetCodeScan_Click"></asp:LinkButton></td></tr>
        <tr><td><asp:Label ID="Label3" runat="server" Text="Asset Brand"></asp:Label></td><td><asp:DropDownList ID="ddlAssetBrand" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label6" runat="server" Text="Request By"></asp:Label></td><td><asp:TextBox ID="txtRequestBy" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label7" runat="server" Text="Department"></asp:Label></td><td><asp:DropDownList ID="ddlRequestDepartment" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label4" runat="server" Text="Quantity"></asp:Label></td><td><asp:TextBox ID="txtQty" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label5" runat="server" Text="Remarks"></asp:Label></td><td><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
    </table>
    <asp:LinkButton ID="lnkSendRequest" runat="server" Text="Send Request" OnClick="lnkSendRequest_Click"></asp:LinkButton>
    <asp:LinkButton ID="lnkCancel" runat="server" Text="Cancel" OnClick="lnkCancel_Click"></asp:LinkButton>
</asp:Content>
