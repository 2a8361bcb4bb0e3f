<%@ Page Title="Floor Master" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmFloorMaster.aspx.cs" Inherits="AssetMobileApplication.Asset_Master.frmFloorMaster" %>
<%@ Register Src="~/UserControls/PaginationUserControls.ascx" TagPrefix="uc" TagName="Pager" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Floor Master</h3>
    <table>
        <tr><td><asp:Label ID="Label3" runat="server" Text="Location"></asp:Label></td><td><asp:DropDownList ID="ddlLocation" runat="server" AutoPostBack="true" OnSelectedIndexChanged="LoadLocationInBlock"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label2" runat="server" Text="Block"></asp:Label></td><td><asp:DropDownList ID="ddlBlockName" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label4" runat="server" Text="Floor Code"></asp:Label></td><td><asp:TextBox ID="txtFloorCode" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label1" runat="server" Text="Floor Name"></asp:Label></td><td><asp:TextBox ID="txtFloorName" runat="server"></asp:TextBox></td></tr>
    </table>
    <asp:LinkButton ID="lnkSave" runat="server" OnClick="lnkSave_Click">Save</asp:LinkButton>
    <asp:LinkButton ID="lnkClear" runat="server" OnClick="lnkClear_Click">Clear</asp:LinkButton>
    <asp:Button ID="btnsavenew" runat="server" Text="New" OnClick="btnsavenew_Click" />
    <asp:LinkButton ID="hidbtnedit" runat="server" OnClick="gridebind" Style="display:none"></asp:LinkButton>
    <asp:Panel ID="Panel1" runat="server" DefaultButton="lnkSearchGrid">
        <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
        <asp:LinkButton ID="lnkSearchGrid" runat="server" OnClick="lnkSearchGrid_Click">Search</asp:LinkButton>
    </asp:Panel>
    <asp:GridView ID="gvFloor" runat="server" AutoGenerateColumns="false" EmptyDataText="No Records Found">
        <Columns>
            <asp:TemplateField HeaderText="Action"><ItemTemplate><a href="#" onclick="return fncEditRow(this);">Edit</a> <a href="#" onclick="return fncDeleteRow(this);">Delete</a></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="FloorCode" HeaderText="Floor Code" />
            <asp:BoundField DataField="FloorName" HeaderText="Floor Name" />
            <asp:BoundField DataField="LocationName" HeaderText="Location" />
            <asp:BoundField DataField="BlockName" HeaderText="Block" />
        </Columns>
    </asp:GridView>
    <uc:Pager ID="FloorPagination" runat="server" OnPaginationButtonClick="Floor_PaginationButtonClick" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:HiddenField ID="hdFloorCode" runat="server" />
        <asp:HiddenField ID="hdEditKey" runat="server" />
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
            fncSet('<%= hdFloorCode.ClientID %>', fncCell(a, 1));
            document.getElementById('divConfirm').style.display = 'block';
            return false;
        }
        function fncEditRow(a) {
            fncSet('<%= hdEditKey.ClientID %>', fncCell(a, 1));
            __doPostBack('<%= hidbtnedit.UniqueID %>', '');

            return false;
        }
    </script>
</asp:Content>
