<%@ Page Title="Vendor Master" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmVendorMaster.aspx.cs" Inherits="AssetMobileApplication.Asset_Master.frmVendorMaster" %>
<%@ Register Src="~/UserControls/PaginationUserControls.ascx" TagPrefix="uc" TagName="Pager" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Vendor Master</h3>
    <table>
        <tr><td><asp:Label ID="Label1" runat="server" Text="Vendor Name"></asp:Label></td><td><asp:TextBox ID="txtVendorName" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label2" runat="server" Text="Address"></asp:Label></td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label5" runat="server" Text="City"></asp:Label></td><td><asp:TextBox ID="txtCity" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label7" runat="server" Text="State"></asp:Label></td><td><asp:TextBox ID="txtState" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label13" runat="server" Text="Country"></asp:Label></td><td><asp:TextBox ID="txtCountry" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label8" runat="server" Text="Postal Code"></asp:Label></td><td><asp:TextBox ID="txtPostalCode" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label6" runat="server" Text="Mail Id"></asp:Label></td><td><asp:TextBox ID="txtMailId" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label9" runat="server" Text="Mobile No"></asp:Label></td><td><asp:TextBox ID="txtMobileNo" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label10" runat="server" Text="GSTIN"></asp:Label></td><td><asp:TextBox ID="txtGSTIN" runat="server"></asp:TextBox></td></tr>
    </table>
    <asp:LinkButton ID="lnkSave" runat="server" OnClick="lnkSave_Click">Save</asp:LinkButton>
    <asp:LinkButton ID="lnkClear" runat="server" OnClientClick="location.href = location.pathname; return false;">Clear</asp:LinkButton>
    <asp:Panel ID="Panel1" runat="server" DefaultButton="lnkSearchGrid">
        <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
        <asp:LinkButton ID="lnkSearchGrid" runat="server" OnClick="lnkSearchGrid_Click">Search</asp:LinkButton>
    </asp:Panel>
    <asp:GridView ID="gvVendor" runat="server" AutoGenerateColumns="false" EmptyDataText="No Records Found">
        <Columns>
            <asp:TemplateField HeaderText="Action"><ItemTemplate><a href="#" onclick="return fncEditRow(this);">Edit</a> <a href="#" onclick="return fncDeleteRow(this);">Delete</a></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="VendorCode" HeaderText="Vendor Code" />
            <asp:BoundField DataField="VendorName" HeaderText="Vendor Name" />
            <asp:BoundField DataField="Address" HeaderText="Address" />
            <asp:BoundField DataField="City" HeaderText="City" />
            <asp:BoundField DataField="State" HeaderText="State" />
            <asp:BoundField DataField="Country" HeaderText="Country" />
            <asp:BoundField DataField="PostalCode" HeaderText="Postal Code" />
            <asp:BoundField DataField="Email" HeaderText="Mail Id" />
            <asp:BoundField DataField="MobileNo" HeaderText="Mobile No" />
            <asp:BoundField DataField="GSTIN" HeaderText="GSTIN" />
        </Columns>
    </asp:GridView>
    <uc:Pager ID="VendorMasterPagination" runat="server" OnPaginationButtonClick="Vendor_PaginationButtonClick" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:HiddenField ID="hdVendorCode" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upDialog_Confirm" runat="server">
        <Triggers><asp:PostBackTrigger ControlID="lnkbtnYes" /></Triggers>
        <ContentTemplate>
            <div id="divConfirm" style="display:none">
                <asp:Label ID="lblDialog_Confirm" runat="server" Text="Do you want to delete this entry?"></asp:Label>
                <asp:LinkButton ID="lnkbtnYes" runat="server" OnClick="lnkDelete_Click">Yes</asp:LinkButton>
                <asp:LinkButton ID="lnkbtnNo" runat="server" OnClientClick="document.getElementById('divConfirm').style.display = 'none'; return false;">No</asp:LinkButton>
            </div>
        </ContentTemplate>
    </asp:UpdatePanel>
    <script type="text/javascript">
        function fncCell(a, i) { return a.parentNode.parentNode.cells[i].innerText.replace(/\u00a0/g, ' ').trim(); }
        function fncSet(id, v) { document.getElementById(id).value = v; }
        function fncSelectText(id, t) { var d = document.getElementById(id); for (var i = 0; i < d.options.length; i++) { if (d.options[i].text == t) { d.selectedIndex = i; } } }
        function fncDeleteRow(a) {
            fncSet('<%= hdVendorCode.ClientID %>', fncCell(a, 1));
            document.getElementById('divConfirm').style.display = 'block';
            return false;
        }
        function fncEditRow(a) {
            fncSet('<%= hdVendorCode.ClientID %>', fncCell(a, 1));
            fncSet('<%= txtVendorName.ClientID %>', fncCell(a, 2));
            fncSet('<%= txtAddress.ClientID %>', fncCell(a, 3));
            fncSet('<%= txtCity.ClientID %>', fncCell(a, 4));
            fncSet('<%= txtState.ClientID %>', fncCell(a, 5));
            fncSet('<%= txtCountry.ClientID %>', fncCell(a, 6));
            fncSet('<%= txtPostalCode.ClientID %>', fncCell(a, 7));
            fncSet('<%= txtMailId.ClientID %>', fncCell(a, 8));
            fncSet('<%= txtMobileNo.ClientID %>', fncCell(a, 9));
            fncSet('<%= txtGSTIN.ClientID %>', fncCell(a, 10));

            return false;
        }
    </script>
</asp:Content>
