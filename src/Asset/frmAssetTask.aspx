<%@ Page Title="Asset Task" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetTask.aspx.cs" Inherits="AssetMobileApplication.Asset.frmAssetTask" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Task</h3>
    <table>
        <tr><td><asp:Label ID="Label1" runat="server" Text="Task"></asp:Label></td><td><asp:DropDownList ID="ddlTask" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label5" runat="server" Text="Location"></asp:Label></td><td><asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList></td></tr>
    </table>
    <asp:LinkButton ID="lnkGo" runat="server" Text="Go" OnClick="lnkGo_Click"></asp:LinkButton>
    <asp:LinkButton ID="lnkClear" runat="server" Text="Clear" OnClick="lnkClear_Click"></asp:LinkButton>
</asp:Content>
