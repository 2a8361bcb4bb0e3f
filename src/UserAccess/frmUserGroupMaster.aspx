<%@ Page Title="User Group Master" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmUserGroupMaster.aspx.cs" Inherits="AssetMobileApplication.UserAccess.frmUserGroupMaster" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function fncSelectUserGroup(id, name, remarks) {
            document.getElementById('<%= hdUserGroupId.ClientID %>').value = id;
            document.getElementById('<%= hdUserGroup.ClientID %>').value = name;
            document.getElementById('<%= txtUserGroupName.ClientID %>').value = name;
            document.getElementById('<%= txtRemarks.ClientID %>').value = remarks;
            return false;
        }
        function clearForm() { return fncSelectUserGroup('', '', ''); }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>User Group Master</h3>
    <asp:UpdatePanel ID="updtPnltopbrand" runat="server">
        <ContentTemplate>
            <table>
                <tr><td><asp:Label ID="Label1" runat="server" Text="User Group Name"></asp:Label></td>
                    <td><asp:TextBox ID="txtUserGroupName" runat="server"></asp:TextBox></td></tr>
                <tr><td><asp:Label ID="Label2" runat="server" Text="Remarks"></asp:Label></td>
                    <td><asp:TextBox ID="txtRemarks" runat="server"></asp:TextBox></td></tr>
            </table>
            <asp:HiddenField ID="hdUserGroup" runat="server" />
            <asp:HiddenField ID="hdUserGroupId" runat="server" />
            <asp:LinkButton ID="lnkSave" runat="server" Text="Save" OnClick="lnkSave_Click"></asp:LinkButton>
            <asp:LinkButton ID="lnkClear" runat="server" Text="Clear" OnClientClick="return clearForm();"></asp:LinkButton>
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
            <asp:GridView ID="gvUserGroup" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnPageIndexChanging="gvUserGroup_PageIndexChanging">
                <Columns>
                    <asp:BoundField DataField="SNo" HeaderText="S.No" />
                    <asp:BoundField DataField="UserGroupName" HeaderText="User Group" />
                    <asp:BoundField DataField="Remarks" HeaderText="Remarks" />
                    <asp:TemplateField HeaderText="Select">
                        <ItemTemplate>
                            <a href="#" onclick='<%# "return fncSelectUserGroup(\"" + Eval("Id") + "\", \"" + HttpUtility.JavaScriptStringEncode(Eval("UserGroupName").ToString()) + "\", \"" + HttpUtility.JavaScriptStringEncode(Eval("Remarks").ToString()) + "\");" %>'>Select</a>
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
