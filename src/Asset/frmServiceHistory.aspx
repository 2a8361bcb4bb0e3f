<%@ Page Title="Service History" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmServiceHistory.aspx.cs" Inherits="AssetMobileApplication.Asset.frmServiceHistory" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function fncBrowse() {
            document.getElementById('<%= FileUploadexcel.ClientID %>').click();
            return false;
        }
        function fncFileChosen(box) {
            document.getElementById('<%= txtfilename.ClientID %>').value = box.value.split(/[\\/]/).pop();
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Service History</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <table>
            <tr><td><asp:Label ID="Label1" runat="server" Text="Asset Code"></asp:Label></td><td><asp:TextBox ID="txtAssetCode" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="Label2" runat="server" Text="Asset Name"></asp:Label></td><td><asp:TextBox ID="txtAssetName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td>Remarks</td><td><asp:TextBox ID="txtremarks" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:LinkButton ID="LinkButton1" runat="server" OnClientClick="history.back(); return false;">Back</asp:LinkButton>
    </ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtfilename" runat="server" ReadOnly="true"></asp:TextBox>
    <asp:Button ID="btnBrowse" runat="server" Text="Browse" OnClientClick="return fncBrowse();" />
    <asp:FileUpload ID="FileUploadexcel" runat="server" onchange="fncFileChosen(this)" />
    <asp:LinkButton ID="btnImport" runat="server" OnClick="btnImport_Click">Import</asp:LinkButton>
    <asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate>
        <asp:GridView ID="gridServicehistory" runat="server" AutoGenerateColumns="true"></asp:GridView>
        <asp:HiddenField ID="hiddenValueParentQCView" runat="server" />
        <asp:Button ID="btnEye" runat="server" Text="View" OnClientClick="return false;" Style="display:none" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
