<%@ Page Title="Asset Image" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmAssetImage.aspx.cs" Inherits="AssetMobileApplication.Asset.frmAssetImage" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        // Asset codes while typing: the page method answers "code|code" entries.
        function fncSearchAssetCode(box) {
            PageMethods.SearchAssetCodeForAssetImage(box.value, function (list) {
                var dl = document.getElementById('dlAssetCodes');
                dl.innerHTML = '';
                for (var i = 0; i < list.length; i++) {
                    var o = document.createElement('option');
                    o.value = list[i].split('|')[0];
                    dl.appendChild(o);
                }
            });
        }
        function fncClear() {
            var b = document.getElementById('<%= txtAssetCode.ClientID %>');
            b.value = ''; b.removeAttribute('readonly');
            document.getElementById('divAssetImages').innerHTML = '';
            return false;
        }
        // The images stored for an asset, from the page method as a JSON list.
        function GetAssetImages(code) {
            PageMethods.GetAssetImageDetails('GetImages', code, function (json) {
                var rows = json ? JSON.parse(json) : [];
                var div = document.getElementById('divAssetImages');
                div.innerHTML = '';
                for (var i = 0; i < rows.length; i++) {
                    var img = document.createElement('img');
                    img.src = rows[i].ImageUrl.replace('~/', '<%= ResolveUrl("~/") %>');
                    img.alt = rows[i].Remarks || '';
                    img.width = 120;
                    div.appendChild(img);
                }
            });
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Asset Image</h3>
    <table>
        <tr><td><asp:Label ID="Label1" runat="server" Text="Asset Code"></asp:Label></td>
            <td><asp:TextBox ID="txtAssetCode" runat="server" list="dlAssetCodes" onkeyup="fncSearchAssetCode(this)" onchange="GetAssetImages(this.value)"></asp:TextBox>
                <datalist id="dlAssetCodes"></datalist>
                <asp:LinkButton ID="lnkClear" runat="server" OnClientClick="return fncClear();">Clear</asp:LinkButton></td></tr>
        <tr><td><asp:Label ID="Label32" runat="server" Text="Image"></asp:Label></td>
            <td><asp:Panel ID="Panel2" runat="server"><asp:Image ID="imgpreview" runat="server" AlternateText="" /></asp:Panel>
                <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate><asp:FileUpload ID="fuimage" runat="server" /></ContentTemplate></asp:UpdatePanel></td></tr>
        <tr><td><asp:Label ID="Label13" runat="server" Text="Remarks"></asp:Label></td><td><asp:TextBox ID="txtRemarks" runat="server"></asp:TextBox></td></tr>
    </table>
    <asp:LinkButton ID="lnkUpload" runat="server" OnClick="lnkUpload_Click">Upload</asp:LinkButton>
    <asp:LinkButton ID="lnkCancel" runat="server" OnClientClick="window.location.href=window.location.pathname; return false;">Cancel</asp:LinkButton>
    <div id="divAssetImages"></div>
</asp:Content>
