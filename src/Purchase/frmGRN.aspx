<%@ Page Title="GRN" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmGRN.aspx.cs" Inherits="AssetMobileApplication.Purchase.frmGRN" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // Request ids while typing, from the page method GetRequesIdForGRN ("id|id" entries).
        function fncRequestIds(box) {
            PageMethods.GetRequesIdForGRN(box.value, function (r) {
                var l = document.getElementById('lstRequestId');
                l.innerHTML = '';
                for (var i = 0; i < r.length; i++) {
                    var o = document.createElement('option');
                    o.value = r[i].split('|')[0];
                    l.appendChild(o);
                }
            });
        }
        // A GRN line's delete: its ids into the hidden fields, then the hidden delete button.
        function fncDeleteGRN(id, reqId) {
            if (!confirm('Delete this line?')) return false;
            document.getElementById('<%= hdGRNid.ClientID %>').value = id;
            document.getElementById('<%= hdReqid.ClientID %>').value = reqId;
            document.getElementById('<%= btnDelete.ClientID %>').click();
            return false;
        }
    </script>
    <h3>GRN</h3>
    <datalist id="lstRequestId"></datalist>
    <table>
        <tr>
            <td><asp:Label ID="Label2" runat="server" Text="GRN No"></asp:Label></td>
            <td><asp:TextBox ID="txtGRNNo" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label1" runat="server" Text="Request Id"></asp:Label></td>
            <td><asp:TextBox ID="txtRequestId" runat="server" list="lstRequestId" autocomplete="off" onkeyup="fncRequestIds(this)"></asp:TextBox></td>
            <td><asp:Button ID="btnFetchRequestDetails" runat="server" Text="Fetch" OnClick="btnFetchRequestDetails_Click" />
                <asp:LinkButton ID="lnkClear" runat="server" OnClick="lnkClear_Click">Clear</asp:LinkButton></td>
        </tr>
    </table>
    <asp:Label ID="lblRequestDetails" runat="server" Text="Request Details"></asp:Label>
    <asp:GridView ID="gvRequestDetails" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="RequestId" HeaderText="Request Id" />
            <asp:BoundField DataField="AssetName" HeaderText="Asset Name" />
            <asp:BoundField DataField="AssetBrand" HeaderText="Brand" />
            <asp:BoundField DataField="RequestQty" HeaderText="Qty" />
            <asp:BoundField DataField="RequestBy" HeaderText="Requested By" />
            <asp:BoundField DataField="RequestDepartment" HeaderText="Department" />
            <asp:BoundField DataField="RequestDate" HeaderText="Request Date" />
        </Columns>
    </asp:GridView>
    <table>
        <tr>
            <td><asp:Label ID="Label4" runat="server" Text="Asset Name"></asp:Label></td>
            <td><asp:TextBox ID="txtAssetName" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label5" runat="server" Text="Brand"></asp:Label></td>
            <td><asp:DropDownList ID="ddlAssetBrand" runat="server"></asp:DropDownList></td>
            <td><asp:Label ID="Label3" runat="server" Text="Vendor"></asp:Label></td>
            <td><asp:DropDownList ID="ddlVendor" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label8" runat="server" Text="Qty"></asp:Label></td>
            <td><asp:TextBox ID="txtQty" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label6" runat="server" Text="Price"></asp:Label></td>
            <td><asp:TextBox ID="txtPrice" runat="server"></asp:TextBox></td>
            <td><asp:Label ID="Label9" runat="server" Text="Purchase Date (dd/MM/yyyy)"></asp:Label></td>
            <td><asp:TextBox ID="txtPurchaseDate" runat="server"></asp:TextBox></td>
        </tr>
    </table>
    <p>
        <asp:LinkButton ID="lnkAddAssetDetails" runat="server" OnClick="lnkAddAssetDetails_Click">Add</asp:LinkButton>
        <asp:LinkButton ID="lnkCancelAssetDetails" runat="server" OnClick="lnkClear_Click">Cancel</asp:LinkButton>
    </p>
    <asp:Label ID="lblGRNDetails" runat="server" Text="GRN Details"></asp:Label>
    <asp:UpdatePanel ID="updtPnltopbrand" runat="server">
        <ContentTemplate>
            <asp:GridView ID="gvGRNDetails" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:BoundField DataField="GRNNo" HeaderText="GRN No" />
                    <asp:BoundField DataField="RequestId" HeaderText="Request Id" />
                    <asp:BoundField DataField="AssetName" HeaderText="Asset Name" />
                    <asp:BoundField DataField="BrandName" HeaderText="Brand" />
                    <asp:BoundField DataField="VendorName" HeaderText="Vendor" />
                    <asp:BoundField DataField="Qty" HeaderText="Qty" />
                    <asp:BoundField DataField="Price" HeaderText="Price" />
                    <asp:BoundField DataField="PurchaseDate" HeaderText="Purchase Date" />
                    <asp:TemplateField HeaderText="Delete">
                        <ItemTemplate>
                            <a href="#" onclick="return fncDeleteGRN('<%# Eval("Id") %>', '<%# Eval("RequestId") %>');">Delete</a>
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <p>
        <asp:LinkButton ID="lnkSaveGRN" runat="server" OnClick="lnkSaveGRN_Click">Complete GRN</asp:LinkButton>
        <asp:LinkButton ID="lnkCancel" runat="server" OnClick="lnkCancel_Click">Cancel</asp:LinkButton>
    </p>
    <asp:HiddenField ID="hdGRNid" runat="server" />
    <asp:HiddenField ID="hdReqid" runat="server" />
    <asp:Button ID="btnDelete" runat="server" Text="Delete" style="display:none" OnClick="btnDelete_Click" />
</asp:Content>
