<%@ Page Title="New Material Income" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="MaterialsIncomeNew.aspx.cs" Inherits="PELROLIN.MaterialsIncomeNew" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManagerProxy ID="ScriptManagerProxy1" runat="server" />
    <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="UpdatePanelMaterialIncomeNew">
        <ProgressTemplate>Loading...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:UpdatePanel ID="UpdatePanelMaterialIncomeNew" runat="server">
        <ContentTemplate>
            <h2>New Material Income</h2>
            <h3>Material</h3>
            <asp:Button ID="btnSelectMaterial" runat="server" Text="Select Material" />
            <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtenderMaterials" runat="server" TargetControlID="btnSelectMaterial" PopupControlID="PanelMaterials" CancelControlID="btnCancelSelectMaterial" />
            <asp:Panel ID="PanelMaterials" runat="server" DefaultButton="btnSearchMaterial">
                <asp:TextBox ID="txtSearchMaterial" runat="server" placeholder="Part Number" />
                <asp:Button ID="btnSearchMaterial" runat="server" Text="Search" OnClick="btnSearchMaterial_Click" />
                <asp:Button ID="btnClearSearchMaterial" runat="server" Text="Clear" OnClick="btnClearSearchMaterial_Click" />
                <asp:GridView ID="GVMaterials" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnRowCommand="GVMaterials_RowCommand" OnPageIndexChanging="GVMaterials_PageIndexChanging">
                    <Columns>
                        <asp:BoundField DataField="Id" HeaderText="Id" HtmlEncode="false" />
                        <asp:ButtonField CommandName="SelectMaterial" DataTextField="PartNumber" HeaderText="Part Number" />
                        <asp:BoundField DataField="Description" HeaderText="Description" HtmlEncode="false" />
                        <asp:BoundField DataField="Quantity" HeaderText="Quantity" />
                    </Columns>
                </asp:GridView>
                <p>Count: <asp:Label ID="lblCountMaterials" runat="server" /></p>
                <asp:Button ID="btnCancelSelectMaterial" runat="server" Text="Cancel" OnClick="btnCancelSelectMaterial_Click" />
            </asp:Panel>
            <p>Id: <asp:TextBox ID="FormIdMaterial" runat="server" ReadOnly="true" /></p>
            <p>Part Number: <asp:TextBox ID="FormPartNumber" runat="server" ReadOnly="true" /></p>
            <p>Description: <asp:TextBox ID="FormDescription" runat="server" ReadOnly="true" /></p>
            <p>Import Doc Type: <asp:TextBox ID="FormImportDocType" runat="server" /></p>
            <p>Quantity: <asp:TextBox ID="FormQuantity" runat="server" AutoPostBack="true" OnTextChanged="FormQuantity_TextChanged" /></p>
            <p>Condition of Goods: <asp:TextBox ID="FormConditionOfGoods" runat="server" /></p>
            <p>Brand Used: <asp:TextBox ID="FormBrandUsed" runat="server" /></p>
            <p>Serial Number: <asp:TextBox ID="FormSerialNumber" runat="server" /></p>
            <p>Date Incomming: <asp:TextBox ID="FormDateIncomming" runat="server" /></p>
            <p>Import No: <asp:TextBox ID="FormImportNo" runat="server" /></p>
            <p>Local No: <asp:TextBox ID="FormLocalNo" runat="server" /></p>
            <h3>Request Numbers</h3>
            <asp:Button ID="btnNewRequest" runat="server" Text="New Request" />
            <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtenderRequests" runat="server" TargetControlID="btnNewRequest" PopupControlID="panModalPopup" CancelControlID="btnCancelButton" />
            <asp:Panel ID="panModalPopup" runat="server">
                <p>Request Number: <asp:TextBox ID="FormRequestNumber" runat="server" /></p>
                <asp:Button ID="btnSaveRequest" runat="server" Text="Save" OnClick="btnSaveRequest_Click" />
                <asp:Button ID="btnCancelButton" runat="server" Text="Cancel" OnClick="btnCancelButton_Click" />
            </asp:Panel>
            <asp:GridView ID="GVMaterialsRequests" runat="server" AutoGenerateColumns="false" OnRowCommand="GVMaterialsRequests_RowCommand">
                <Columns>
                    <asp:BoundField DataField="RequestNumber" HeaderText="Request Number" HtmlEncode="false" />
                    <asp:ButtonField CommandName="DeleteRequest" Text="Delete" />
                </Columns>
            </asp:GridView>
            <h3>Customs Entry Documents</h3>
            <ajaxToolkit:AsyncFileUpload ID="AsyncFileUploadCustomsEntryDocument" runat="server" OnUploadedComplete="AsyncFileUploadCustomsEntryDocument_UploadedComplete" />
            <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
            <asp:GridView ID="GVFilesCustomsEntryDocument" runat="server" AutoGenerateColumns="false" OnRowCommand="GVFilesCustomsEntryDocument_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="File">
                        <ItemTemplate>
                            <asp:LinkButton ID="lbCustomsEntryDocument" runat="server" Text='<%# Eval("file") %>' CommandName="OpenCustomsEntryDocument" CommandArgument='<%# Eval("file") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lbDelete" runat="server" Text="Delete" CommandName="DeleteCustomsEntryDocument" CommandArgument='<%# Eval("file") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <h3>Supplier</h3>
            <asp:Button ID="btnSelectSupplier" runat="server" Text="Select Supplier" />
            <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtenderSuppliers" runat="server" TargetControlID="btnSelectSupplier" PopupControlID="PanelSuppliers" CancelControlID="btnCancelSelectSupplier" />
            <asp:Panel ID="PanelSuppliers" runat="server" DefaultButton="btnSearch">
                <asp:TextBox ID="txtSearchSupplier" runat="server" placeholder="Supplier Name" />
                <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
                <asp:Button ID="btnClearSearch" runat="server" Text="Clear" OnClick="btnClearSearch_Click" />
                <asp:GridView ID="GVSuppliers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnRowCommand="GVSuppliers_RowCommand" OnPageIndexChanging="GVSuppliers_PageIndexChanging">
                    <Columns>
                        <asp:BoundField DataField="Id" HeaderText="Id" HtmlEncode="false" />
                        <asp:ButtonField CommandName="SelectSupplier" DataTextField="SupplierName" HeaderText="Supplier Name" />
                        <asp:BoundField DataField="SupplierAbbrevation" HeaderText="SupplierAbbrevation" />
                        <asp:BoundField DataField="TaxId" HeaderText="TaxId" HtmlEncode="false" />
                    </Columns>
                </asp:GridView>
                <p>Count: <asp:Label ID="lblCount" runat="server" /></p>
                <asp:Button ID="btnCancelSelectSupplier" runat="server" Text="Cancel" OnClick="btnCancelSelectSupplier_Click" />
            </asp:Panel>
            <p>Id: <asp:TextBox ID="FormIdSupplier" runat="server" ReadOnly="true" /></p>
            <p>Supplier Name: <asp:TextBox ID="FormSupplierName" runat="server" ReadOnly="true" /></p>
            <p>Tax ID: <asp:TextBox ID="FormTaxID" runat="server" ReadOnly="true" /></p>
            <p>Import Carrier: <asp:TextBox ID="FormImportCarrier" runat="server" /></p>
            <p>Local Carrier: <asp:TextBox ID="FormLocalCarrier" runat="server" /></p>
            <p>AWB Tracking No: <asp:TextBox ID="FormAWBTrackingNo" runat="server" /></p>
            <p>Bill of Lading No: <asp:TextBox ID="FormBillLadingNo" runat="server" /></p>
            <p>Rack Location: <asp:TextBox ID="FormRackLocation" runat="server" /></p>
            <p>
                <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
            </p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
