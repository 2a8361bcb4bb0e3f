<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="frmLogin.aspx.cs" Inherits="AssetMobileApplication.frmLogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
        <h2><asp:Label ID="lblProjectTitle" runat="server" Text="Asset Management"></asp:Label></h2>
        <p>User name <asp:TextBox ID="txtUserName" runat="server"></asp:TextBox></p>
        <p>Password <asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox></p>
        <asp:LinkButton ID="btnSignIn" runat="server" OnClick="btnSignIn_Click">Sign in</asp:LinkButton>
    </form>
</body>
</html>
