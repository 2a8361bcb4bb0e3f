<%@ Page Title="User Master" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmUserMaster.aspx.cs" Inherits="AssetMobileApplication.UserAccess.frmUserMaster" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function fncSelectUser(id, name, groupId) {
            document.getElementById('<%= hdUserId.ClientID %>').value = id;
            document.getElementById('<%= txtUserName.ClientID %>').value = name;
            document.getElementById('<%= ddlUserGroup.ClientID %>').value = groupId;
            return false;
        }
        function clearForm() {
            fncSelectUser('', '', '0');
            document.getElementById('<%= txtPassword.ClientID %>').value = '';
            document.getElementById('<%= txtConfirmPassword.ClientID %>').value = '';
            return false;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>User Master</h3>
    <asp:UpdatePanel ID="updtPnltopbrand" runat="server">
        <ContentTemplate>
            <table>
                <tr><td><asp:Label ID="Label1" runat="server" Text="User Name"></asp:Label></td>
                    <td><asp:TextBox ID="txtUserName" runat="server"></asp:TextBox></td></tr>
                <tr><td><asp:Label ID="Label3" runat="server" Text="Password"></asp:Label></td>
                    <td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
                <tr><td><asp:Label ID="Label5" runat="server" Text="Confirm Password"></asp:Label></td>
                    <td><asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
                <tr><td><asp:Label ID="Label10" runat="server" Text="User Group"></asp:Label></td>
                    <td><asp:DropDownList ID="ddlUserGroup" runat="server"></asp:DropDownList></td></tr>
            </table>
            <asp:HiddenField ID="hdUserId" runat="server" />
            <asp:LinkButton ID="lnkSave" runat="server" Text="Save" OnClick="lnkSave_Click"></asp:LinkButton>
            <asp:LinkButton ID="lnkClear" runat="server" Text="Clear" OnClientClick="return clearForm();"></asp:LinkButton>
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
            <asp:GridView ID="gvUserMaster" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnPageIndexChanging="gvUserMaster_PageIndexChanging">
                <Columns>
                    <asp:BoundField DataField="SNo" HeaderText="S.No" />
                    <asp:BoundField DataField="UserName" HeaderText="User Name" />
                    <asp:BoundField DataField="UserGroupName" HeaderText="User Group" />
                    <asp:TemplateField HeaderText="Select">
                        <ItemTemplate>
                            <a href="#" onclick='<%# "return fncSelectUser(\"" + Eval("Id") + "\", \"" + HttpUtility.JavaScriptStringEncode(Eval("UserName").ToString()) + "\", \"" + Eval("UserGroupId") + "\");" %>'>Select</a>
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
