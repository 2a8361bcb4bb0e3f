<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PaginationUserControls.ascx.cs" Inherits="AssetMobileApplication.UserControls.PaginationUserControls" %>
<ul class="pagination">
    <li id="liFirst" runat="server"><asp:LinkButton ID="lnkFirst" runat="server" CommandName="First" OnCommand="lnkPageNavigation_Command">First</asp:LinkButton></li>
    <li id="liPrevious" runat="server"><asp:LinkButton ID="lnkPrevious" runat="server" CommandName="Previous" OnCommand="lnkPageNavigation_Command">Previous</asp:LinkButton></li>
    <asp:Repeater ID="rptrPagination" runat="server" OnItemCommand="rptrPagination_ItemCommand">
        <ItemTemplate>
            <li><asp:LinkButton ID="lnkPage" runat="server" CommandName="Page" CommandArgument='<%# Eval("Value") %>' Enabled='<%# Eval("Enabled") %>' Text='<%# Eval("Text") %>'></asp:LinkButton></li>
        </ItemTemplate>
    </asp:Repeater>
    <li id="liNext" runat="server"><asp:LinkButton ID="lnkNext" runat="server" CommandName="Next" OnCommand="lnkPageNavigation_Command">Next</asp:LinkButton></li>
    <li id="liLast" runat="server"><asp:LinkButton ID="lnkLast" runat="server" CommandName="Last" OnCommand="lnkPageNavigation_Command">Last</asp:LinkButton></li>
</ul>
<asp:Label ID="lblPageStatus" runat="server"></asp:Label>
