<%@ Page Title="GRN Asset Creation" Language="C#" MasterPageFile="~/MainMaster.Master" AutoEventWireup="true" CodeBehind="frmGRNAssetCreation.aspx.cs" Inherits="AssetMobileApplication.Purchase.frmGRNAssetCreation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // A GRN row's select: its number and vendor into the hidden fields the code reads.
        function fncSelectGRN(grn, vendor) {
            document.getElementById('<%= hdGRNno.ClientID %>').value = grn;
            document.getElementById('<%= hdnVendor.ClientID %>').value = vendor;
            return true;
        }
        // A GRN line's delete: its id into hdid.
        function fncDeleteLine(id) {
            if (!confirm('Delete this line?')) return false;
            document.getElementById('<%= hdid.ClientID %>').value = id;
            return true;
        }
    </script>
    <h3>GRN Asset Creation</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <div id="divTabheading" runat="server">
                <asp:Panel ID="pnlpending" runat="server">
                    <asp:Button ID="tabPendingInvoice" runat="server" Text="Pending" OnClick="tabPendingInvoice_Click" />
                    <asp:Button ID="tabCompletedInvoice" runat="server" Text="Completed" OnClick="tabCompletedInvoice_Click" />
                </asp:Panel>
            </div>
            <div id="divgvPendingInvoice" runat="server">
                <asp:UpdatePanel ID="UpdatePanel3" runat="server">
                    <ContentTemplate>
                        <asp:GridView ID="gvPendingInvoice" runat="server" AutoGenerateColumns="false">
                            <Columns>
                                <asp:BoundField DataField="GRNNo" HeaderText="GRN No" />
                                <asp:BoundField DataField="VendorName" HeaderText="Vendor" />
                                <asp:BoundField DataField="TotalQty" HeaderText="Qty" />
                                <asp:BoundField DataField="TotalPrice" HeaderText="Value" />
                                <asp:BoundField DataField="GRNDate" HeaderText="GRN Date" />
                                <asp:TemplateField>
                                    <ItemTemplate>
                                        <asp:Button ID="btnSelectPendingInvoice" runat="server" Text="Select" OnClick="btnSelectPendingInvoice_Click"
                                            OnClientClick='<%# "return fncSelectGRN(\"" + Eval("GRNNo") + "\", \"" + Eval("VendorId") + "\");" %>' />
                                    </ItemTemplate>
                                </asp:TemplateField>
                            </Columns>
                        </asp:GridView>
                    </ContentTemplate>
                </asp:UpdatePanel>
            </div>
            <div id="divgvCompletedInvoice" runat="server">
                <asp:GridView ID="gvCompletedInvoice" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="GRNNo" HeaderText="GRN No" />
                        <asp:BoundField DataField="VendorName" HeaderText="Vendor" />
                        <asp:BoundField DataField="TotalQty" HeaderText="Qty" />
                        <asp:BoundField DataField="TotalPrice" HeaderText="Value" />
                        <asp:BoundField DataField="GRNDate" HeaderText="GRN Date" />
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:Button ID="btnSelectcompleteInvoice" runat="server" Text="Select" OnClick="btnSelectcompleteInvoice_Click"
                                    OnClientClick='<%# "return fncSelectGRN(\"" + Eval("GRNNo") + "\", \"\");" %>' />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </div>
            <div id="divTabPanel_Barcode" runat="server">
                <asp:Panel ID="pnlComplete" runat="server">
                    <asp:Button ID="tabPendingBarcode" runat="server" Text="GRN Details" OnClientClick="return false;" />
                </asp:Panel>
            </div>
            <div id="divgvPendingBarcode" runat="server">
                <asp:UpdatePanel ID="UpdatePanel2" runat="server">
                    <ContentTemplate>
                        <asp:GridView ID="gvPendingBarcode" runat="server" AutoGenerateColumns="false">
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
                                        <asp:ImageButton ID="imgbtnDelete" runat="server" ImageUrl="~/images/delete.png" AlternateText="Delete" OnClick="imgbtnDelete_Click1"
                                            OnClientClick='<%# "return fncDeleteLine(\"" + Eval("Id") + "\");" %>' />
                                    </ItemTemplate>
                                </asp:TemplateField>
                            </Columns>
                        </asp:GridView>
                    </ContentTemplate>
                </asp:UpdatePanel>
            </div>
            <div id="divgvCompleteGrn" runat="server">
                <asp:Panel ID="Panel1" runat="server">
                    <asp:Button ID="Button3" runat="server" Text="Completed GRN Details" OnClientClick="return false;" />
                </asp:Panel>
            </div>
            <div id="divgvCompleteView" runat="server">
                <asp:UpdatePanel ID="UpdatePanel4" runat="server">
                    <ContentTemplate>
                        <asp:GridView ID="gvCompleteGRNView" runat="server" AutoGenerateColumns="false">
                            <Columns>
                                <asp:BoundField DataField="GRNNo" HeaderText="GRN No" />
                                <asp:BoundField DataField="RequestId" HeaderText="Request Id" />
                                <asp:BoundField DataField="AssetName" HeaderText="Asset Name" />
                                <asp:BoundField DataField="BrandName" HeaderText="Brand" />
                                <asp:BoundField DataField="VendorName" HeaderText="Vendor" />
                                <asp:BoundField DataField="Qty" HeaderText="Qty" />
                                <asp:BoundField DataField="Price" HeaderText="Price" />
                                <asp:BoundField DataField="PurchaseDate" HeaderText="Purchase Date" />
                            </Columns>
                        </asp:GridView>
                    </ContentTemplate>
                </asp:UpdatePanel>
            </div>
            <div id="divback" runat="server">
                <asp:Button ID="Button1" runat="server" Text="Back" OnClick="Btnback_Click" />
            </div>
            <div id="divback1" runat="server">
                <asp:Button ID="Button4" runat="server" Text="Back" OnClick="Btnback1_Click" />
            </div>
            <div id="divCreate" runat="server">
                <asp:Button ID="Button2" runat="server" Text="Create Assets" OnClick="ButtonCreate_Click" />
            </div>
            <asp:HiddenField ID="hdGRNno" runat="server" />
            <asp:HiddenField ID="hdnVendor" runat="server" />
            <asp:HiddenField ID="hdlblInvDetails" runat="server" />
            <asp:HiddenField ID="hdnGRN" runat="server" />
            <asp:HiddenField ID="hdid" runat="server" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" style="display:none" OnClick="hiddelete_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
