<%@ Page Title="User Rights" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmUserRights.aspx.cs" Inherits="AssetMobileApplication.UserAccess.frmUserRights" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function clearForm() {
            document.getElementById('<%= ddlUserGroup.ClientID %>').value = '0';
            var boxes = document.querySelectorAll('#<%= gvFormRights.ClientID %> input[type=checkbox]');
            for (var i = 0; i < boxes.length; i++) { boxes[i].checked = false; }
            return false;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>User Rights</h3>
    <asp:Label ID="Label1" runat="server" Text="User Group"></asp:Label>
    <asp:DropDownList ID="ddlUserGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUserGroup_SelectedIndexChanged"></asp:DropDownList>
    <asp:GridView ID="gvFormRights" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="SNo" HeaderText="S.No" />
            <asp:BoundField DataField="FormID" HeaderText="Form Id" />
            <asp:BoundField DataField="FormName" HeaderText="Form Name" />
            <asp:TemplateField HeaderText="View">
                <ItemTemplate><asp:CheckBox ID="chkView" runat="server" Checked='<%# Convert.ToBoolean(Eval("Permission")) %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:LinkButton ID="lnkUpdate" runat="server" Text="Update" OnClick="lnkUpdate_Click"></asp:LinkButton>
    <asp:LinkButton ID="lnkClear" runat="server" Text="Clear" OnClientClick="return clearForm();"></asp:LinkButton>
</asp:Content>
