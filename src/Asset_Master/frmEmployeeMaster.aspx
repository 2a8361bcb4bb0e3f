<%@ Page Title="Employee Master" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmEmployeeMaster.aspx.cs" Inherits="AssetMobileApplication.Asset_Master.frmEmployeeMaster" %>
<%@ Register Src="~/UserControls/PaginationUserControls.ascx" TagPrefix="uc" TagName="Pager" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Employee Master</h3>
    <table>
        <tr><td><asp:Label ID="Label4" runat="server" Text="Employee Code"></asp:Label></td><td><asp:TextBox ID="txtEmployeeCode" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label1" runat="server" Text="First Name"></asp:Label></td><td><asp:TextBox ID="txtFirstName" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label2" runat="server" Text="Last Name"></asp:Label></td><td><asp:TextBox ID="txtLastName" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label3" runat="server" Text="Department"></asp:Label></td><td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label5" runat="server" Text="Designation"></asp:Label></td><td><asp:TextBox ID="txtDesignation" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label6" runat="server" Text="Mail Id"></asp:Label></td><td><asp:TextBox ID="txtMailId" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label7" runat="server" Text="Contact No"></asp:Label></td><td><asp:TextBox ID="txtContactNo" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label13" runat="server" Text="Location"></asp:Label></td><td><asp:DropDownList ID="ddlLocation" runat="server" AutoPostBack="true" OnSelectedIndexChanged="LoadLocationInBlock"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label8" runat="server" Text="Block"></asp:Label></td><td><asp:DropDownList ID="ddlBlock" runat="server" AutoPostBack="true" OnSelectedIndexChanged="LoadBlockInfloor"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label9" runat="server" Text="Floor"></asp:Label></td><td><asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" OnSelectedIndexChanged="LoadfloorInRoom"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label10" runat="server" Text="Room"></asp:Label></td><td><asp:DropDownList ID="ddlRoom" runat="server" AutoPostBack="true" OnSelectedIndexChanged="LoadRoomInCubical"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="CubicalNo" runat="server" Text="Cubical"></asp:Label></td><td><asp:DropDownList ID="ddlCubical" runat="server"></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label11" runat="server" Text="Licence No"></asp:Label></td><td><asp:TextBox ID="txtLicenseNo" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="Label32" runat="server" Text="Licence Image (Driver)"></asp:Label></td><td><asp:Panel ID="Panel2" runat="server"><asp:Image ID="imgpreview" runat="server" AlternateText="" /></asp:Panel><asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate><asp:FileUpload ID="fuimage" runat="server" /></ContentTemplate></asp:UpdatePanel></td></tr>
    </table>
    <asp:LinkButton ID="lnkSave" runat="server" OnClick="lnkSave_Click">Save</asp:LinkButton>
    <asp:LinkButton ID="lnkClear" runat="server" OnClick="lnkClear_Click">Clear</asp:LinkButton>
    <asp:Button ID="btnsavenew" runat="server" Text="New" OnClick="btnsavenew_Click" />
    <asp:LinkButton ID="hidbtnedit" runat="server" OnClick="gridebind" Style="display:none"></asp:LinkButton>
    <asp:Panel ID="Panel1" runat="server" DefaultButton="lnkSearchGrid">
        <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
        <asp:LinkButton ID="lnkSearchGrid" runat="server" OnClick="lnkSearchGrid_Click">Search</asp:LinkButton>
    </asp:Panel>
    <asp:GridView ID="gvEmployee" runat="server" AutoGenerateColumns="false" EmptyDataText="No Records Found">
        <Columns>
            <asp:TemplateField HeaderText="Action"><ItemTemplate><a href="#" onclick="return fncEditRow(this);">Edit</a> <a href="#" onclick="return fncDeleteRow(this);">Delete</a></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="EmployeeCode" HeaderText="Employee Code" />
            <asp:BoundField DataField="EmployeeName" HeaderText="Employee Name" />
            <asp:BoundField DataField="DepartmentName" HeaderText="Department" />
            <asp:BoundField DataField="Designation" HeaderText="Designation" />
            <asp:BoundField DataField="Email" HeaderText="Mail Id" />
            <asp:BoundField DataField="ContactNumber" HeaderText="Contact No" />
            <asp:BoundField DataField="LocationName" HeaderText="Location" />
            <asp:BoundField DataField="BlockName" HeaderText="Block" />
            <asp:BoundField DataField="FloorName" HeaderText="Floor" />
            <asp:BoundField DataField="RoomName" HeaderText="Room" />
            <asp:BoundField DataField="CubicalName" HeaderText="Cubical" />
        </Columns>
    </asp:GridView>
    <uc:Pager ID="EmployeeMasterPagination" runat="server" OnPaginationButtonClick="Employee_PaginationButtonClick" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:HiddenField ID="hdEmployeeCode" runat="server" />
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
            fncSet('<%= hdEmployeeCode.ClientID %>', fncCell(a, 1));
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
