<%@ Page Title="Customer" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="CustomersNew.aspx.cs" Inherits="PELROLIN.CustomersNew" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManagerProxy ID="ScriptManagerProxy1" runat="server" />
    <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="UpdatePanelCustomerNew">
        <ProgressTemplate>Loading...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:UpdatePanel ID="UpdatePanelCustomerNew" runat="server">
        <ContentTemplate>
            <h2>New Customer</h2>
            <p>Customer Name: <asp:TextBox ID="FormCustomerName" runat="server" /></p>
            <p>Abbrevation: <asp:TextBox ID="FormCustomerAbbrevation" runat="server" /></p>
            <p>Vendor No: <asp:TextBox ID="FormVendorNo" runat="server" /></p>
            <p>Tax ID: <asp:TextBox ID="FormTaxID" runat="server" /></p>
            <p>Bill to Street: <asp:TextBox ID="FormBillToStreet" runat="server" /></p>
            <p>Bill to Suburb: <asp:TextBox ID="FormBillToSuburb" runat="server" /></p>
            <p>Bill to Municipality: <asp:TextBox ID="FormBillToMunicipality" runat="server" /></p>
            <p>Bill to Zip Code: <asp:TextBox ID="FormBillToZipCode" runat="server" /></p>
            <p>Bill to State: <asp:TextBox ID="FormBillToState" runat="server" /></p>
            <p>Bill to Country: <asp:TextBox ID="FormBillToCountry" runat="server" /></p>
            <p>Ship to Street: <asp:TextBox ID="FormShipToStreet" runat="server" /></p>
            <p>Ship to Suburb: <asp:TextBox ID="FormShipToSuburb" runat="server" /></p>
            <p>Ship to Municipality: <asp:TextBox ID="FormShipToMunicipality" runat="server" /></p>
            <p>Ship to Zip Code: <asp:TextBox ID="FormShipToZipCode" runat="server" /></p>
            <p>Ship to State: <asp:TextBox ID="FormShipToState" runat="server" /></p>
            <p>Ship to Country: <asp:TextBox ID="FormShipToCountry" runat="server" /></p>
            <h3>Buyers</h3>
            <asp:Button ID="btnNewBuyer" runat="server" Text="New Buyer" />
            <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtenderBuyers" runat="server" TargetControlID="btnNewBuyer" PopupControlID="panModalPopup" CancelControlID="btnCancelButton" />
            <asp:Panel ID="panModalPopup" runat="server">
                <p>Buyer Name: <asp:TextBox ID="FormBuyerName" runat="server" /></p>
                <p>Buyer Email: <asp:TextBox ID="FormBuyerEmail" runat="server" /></p>
                <p>Buyer Phone: <asp:TextBox ID="FormBuyerPhone" runat="server" /></p>
                <asp:Button ID="btnSaveBuyer" runat="server" Text="Save" OnClick="btnSaveBuyer_Click" />
                <asp:Button ID="btnCancelButton" runat="server" Text="Cancel" OnClick="btnCancelButton_Click" />
            </asp:Panel>
            <asp:GridView ID="GVCustomersBuyers" runat="server" AutoGenerateColumns="false" OnRowCommand="GVCustomersBuyers_RowCommand">
                <Columns>
                    <asp:BoundField DataField="BuyerName" HeaderText="Name" />
                    <asp:BoundField DataField="BuyerEmail" HeaderText="Email" />
                    <asp:BoundField DataField="BuyerPhone" HeaderText="Phone" />
                    <asp:ButtonField CommandName="DeleteBuyer" Text="Delete" />
                </Columns>
            </asp:GridView>
            <p>Terms of Payment: <asp:TextBox ID="FormTermsPayment" runat="server" /></p>
            <p>Currency:
                <asp:DropDownList ID="FormDropDownCurrency" runat="server">
                    <asp:ListItem>MXN</asp:ListItem>
                    <asp:ListItem>USD</asp:ListItem>
                    <asp:ListItem>EUR</asp:ListItem>
                </asp:DropDownList>
            </p>
            <h3>Tax Status</h3>
            <ajaxToolkit:AsyncFileUpload ID="AsyncFileUploadTaxStatus" runat="server" OnUploadedComplete="AsyncFileUploadTaxStatus_UploadedComplete" />
            <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
            <asp:GridView ID="GVFilesTaxStatus" runat="server" AutoGenerateColumns="false" OnRowCommand="GVFilesTaxStatus_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="File">
                        <ItemTemplate>
                            <asp:LinkButton ID="lbTaxStatus" runat="server" Text='<%# Eval("file") %>' CommandName="OpenTaxStatus" CommandArgument='<%# Eval("file") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lbDelete" runat="server" Text="Delete" CommandName="DeleteTaxStatus" CommandArgument='<%# Eval("file") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <h3>Contract Documents</h3>
            <ajaxToolkit:AsyncFileUpload ID="AsyncFileUploadContractDocuments" runat="server" OnUploadedComplete="AsyncFileUploadContractDocuments_UploadedComplete" />
            <asp:Button ID="btnRefreshCD" runat="server" Text="Refresh" OnClick="btnRefreshCD_Click" />
            <asp:GridView ID="GVFilesContractDocuments" runat="server" AutoGenerateColumns="false" OnRowCommand="GVFilesContractDocuments_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="File">
                        <ItemTemplate>
                            <asp:LinkButton ID="lbContractDocuments" runat="server" Text='<%# Eval("file") %>' CommandName="OpenContractDocuments" CommandArgument='<%# Eval("file") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lbDelete" runat="server" Text="Delete" CommandName="DeleteContractDocuments" CommandArgument='<%# Eval("file") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <h3>Logo</h3>
            <ajaxToolkit:AsyncFileUpload ID="AsyncFileUploadLogo" runat="server" OnUploadedComplete="AsyncFileUploadLogo_UploadedComplete" />
            <asp:Button ID="btnRefreshLogo" runat="server" Text="Refresh" OnClick="btnRefreshLogo_Click" />
            <asp:GridView ID="GVFilesLogo" runat="server" AutoGenerateColumns="false" OnRowCommand="GVFilesLogo_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="File">
                        <ItemTemplate>
                            <asp:LinkButton ID="lbLogo" runat="server" Text='<%# Eval("file") %>' CommandName="OpenLogo" CommandArgument='<%# Eval("file") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lbDelete" runat="server" Text="Delete" CommandName="DeleteLogo" CommandArgument='<%# Eval("file") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
