<%@ Page Title="New Sale" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="SalesNew.aspx.cs" Inherits="PELROLIN.SalesNew" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManagerProxy ID="ScriptManagerProxySalesNew" runat="server" />
    <asp:UpdatePanel ID="UpdatePanelSalesNew" runat="server">
        <ContentTemplate>
            <h2>New Sale</h2>
            <h3>Customer</h3>
            <asp:Button ID="btnSelectCustomer" runat="server" Text="Select Customer" />
            <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtenderSelectCustomers" runat="server" TargetControlID="btnSelectCustomer" PopupControlID="PanelSelectCustomers" CancelControlID="btnCancelSelectCustomer" />
            <asp:Panel ID="PanelSelectCustomers" runat="server">
                <asp:Panel ID="PanelSearchCustomer" runat="server" DefaultButton="btnSearchCustomer">
                    <asp:TextBox ID="txtSearchCustomer" runat="server" placeholder="Customer Name" />
                    <asp:Button ID="btnSearchCustomer" runat="server" Text="Search" OnClick="btnSearchCustomer_Click" />
                    <asp:Button ID="btnClearSearchCustomer" runat="server" Text="Clear" OnClick="btnClearSearchCustomer_Click" />
                </asp:Panel>
                <asp:GridView ID="GVSelectCustomers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnRowCommand="GVSelectCustomers_RowCommand" OnPageIndexChanging="GVSelectCustomers_PageIndexChanging">
                    <Columns>
                        <asp:BoundField DataField="Id" HeaderText="Id" HtmlEncode="false" />
                        <asp:ButtonField CommandName="SelectCustomer" DataTextField="CustomerName" HeaderText="CustomerName" />
                        <asp:BoundField DataField="CustomerAbbrevation" HeaderText="CustomerAbbrevation" />
                    </Columns>
                </asp:GridView>
                <p>Count: <asp:Label ID="lblCountCustomers" runat="server" /></p>
                <asp:Button ID="btnCancelSelectCustomer" runat="server" Text="Cancel" />
            </asp:Panel>
            <p>Id: <asp:TextBox ID="FormIdCustomer" runat="server" ReadOnly="true" /></p>
            <p>Customer Name: <asp:TextBox ID="FormCustomerName" runat="server" ReadOnly="true" /></p>
            <h3>Material</h3>
            <asp:Button ID="btnSelectMaterial" runat="server" Text="Select Material" Enabled="false" />
            <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtenderSelectMaterials" runat="server" TargetControlID="btnSelectMaterial" PopupControlID="PanelSelectMaterials" CancelControlID="btnCancelSelectMaterial" />
            <asp:Panel ID="PanelSelectMaterials" runat="server">
                <p>
                    <asp:TextBox ID="txtSearchMaterial" runat="server" placeholder="Part Number" />
                    <asp:Button ID="btnSearchMaterial" runat="server" Text="Search" OnClick="btnSearchMaterial_Click" />
                    <asp:Button ID="btnClearSearchMaterial" runat="server" Text="Clear" OnClick="btnClearSearchMaterial_Click" />
                </p>
                <asp:GridView ID="GVSelectMaterials" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnRowCommand="GVSelectMaterials_RowCommand" OnPageIndexChanging="GVSelectMaterials_PageIndexChanging">
                    <Columns>
                        <asp:BoundField DataField="Id" HeaderText="Id" HtmlEncode="false" />
                        <asp:ButtonField CommandName="SelectMaterial" DataTextField="PartNumber" HeaderText="PartNumber" />
                        <asp:BoundField DataField="Description" HeaderText="Description" HtmlEncode="false" />
                        <asp:BoundField DataField="Quantity" HeaderText="Quantity" />
                        <asp:BoundField DataField="Price" HeaderText="Price" HtmlEncode="false" />
                    </Columns>
                </asp:GridView>
                <p>Count: <asp:Label ID="lblCountMaterials" runat="server" /></p>
                <asp:Button ID="btnCancelSelectMaterial" runat="server" Text="Cancel" />
            </asp:Panel>
            <p>Id: <asp:TextBox ID="FormIdMaterial" runat="server" ReadOnly="true" /></p>
            <p>Part Number: <asp:TextBox ID="FormPartNumber" runat="server" ReadOnly="true" /></p>
            <p>Customer Part Number: <asp:TextBox ID="FormPartNumberCustomer" runat="server" ReadOnly="true" /></p>
            <p>Description: <asp:TextBox ID="FormDescription" runat="server" ReadOnly="true" /></p>
            <asp:Button ID="btnSelectMaterialIncome" runat="server" Text="Select Material Lot" Enabled="false" />
            <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtenderSelectMaterialsIncomes" runat="server" TargetControlID="btnSelectMaterialIncome" PopupControlID="PanelSelectMaterialsIncomes" CancelControlID="btnCancelSelectMaterialIncome" />
            <asp:Panel ID="PanelSelectMaterialsIncomes" runat="server">
                <asp:GridView ID="GVSelectMaterialsIncome" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnRowCommand="GVSelectMaterialsIncome_RowCommand" OnPageIndexChanging="GVSelectMaterialsIncome_PageIndexChanging">
                    <Columns>
                        <asp:BoundField DataField="Id" HeaderText="Id" />
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:LinkButton ID="lbSelectMaterialIncome" runat="server" Text="Select" CommandName="SelectMaterialIncome" CommandArgument='<%# GVSelectMaterialsIncome.PageIndex * GVSelectMaterialsIncome.PageSize + Container.DisplayIndex %>' />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="PartNumber" HeaderText="PartNumber" />
                        <asp:BoundField DataField="Quantity" HeaderText="Quantity" />
                        <asp:BoundField DataField="SupplierName" HeaderText="SupplierName" />
                        <asp:BoundField DataField="DateIncomming" HeaderText="DateIncomming" />
                        <asp:BoundField DataField="ImportNo" HeaderText="ImportNo" />
                    </Columns>
                </asp:GridView>
                <p>Count: <asp:Label ID="lblCountMaterialIncomes" runat="server" /></p>
                <asp:Button ID="btnCancelSelectMaterialIncome" runat="server" Text="Cancel" />
            </asp:Panel>
            <asp:GridView ID="GVMaterialsIncomeSelected" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:BoundField DataField="Id" HeaderText="Lot" />
                    <asp:BoundField DataField="PartNumber" HeaderText="Part Number" />
                    <asp:BoundField DataField="Quantity" HeaderText="Quantity" />
                    <asp:BoundField DataField="SupplierName" HeaderText="Supplier" />
                    <asp:BoundField DataField="DateIncomming" HeaderText="Date Incomming" />
                    <asp:BoundField DataField="ImportNo" HeaderText="Import No" />
                </Columns>
            </asp:GridView>
            <p>Quantity: <asp:TextBox ID="FormQuantity" runat="server" Enabled="false" /></p>
            <p>Price: <asp:TextBox ID="FormPrice" runat="server" Enabled="false" /></p>
            <p>Quotation No: <asp:TextBox ID="FormQuotationNo" runat="server" /></p>
            <p>Additional Comments: <asp:TextBox ID="FormAdditionalComments" runat="server" /></p>
            <p>Amount of Commissions to Pay: <asp:TextBox ID="FormAmountOfCommissionsToPay" runat="server" /></p>
            <p>Salesman Sales Commission: <asp:TextBox ID="FormSalesmanSalesCommission" runat="server" /></p>
            <asp:Button ID="btnAddMaterial" runat="server" Text="Add Material" Enabled="false" OnClick="btnAddMaterial_Click" />
            <h3>Items</h3>
            <asp:ListView ID="ListSaleItems" runat="server" DataKeyNames="IdMaterialIncome,IdMaterial">
                <LayoutTemplate>
                    <table border="1">
                        <tr><th></th><th>Part Number</th><th>Customer Part Number</th><th>Description</th><th>Quantity</th><th>Price</th><th>Subtotal</th><th></th></tr>
                        <tr id="itemPlaceholder" runat="server" />
                    </table>
                </LayoutTemplate>
                <ItemTemplate>
                    <tr>
                        <td>
                            <asp:ImageButton ID="imgPlus" runat="server" ImageUrl="~/Images/plus.svg" AlternateText="+" OnCommand="imgPlus_Command" CommandArgument='<%# Container.DataItemIndex %>' />
                            <asp:ImageButton ID="imgMinus" runat="server" ImageUrl="~/Images/minus.svg" AlternateText="-" Visible="false" OnCommand="imgMinus_Command" CommandArgument='<%# Container.DataItemIndex %>' />
                        </td>
                        <td><%# Eval("PartNumber") %></td>
                        <td><%# Eval("PartNumberCustomer") %></td>
                        <td><%# Eval("Description") %></td>
                        <td><asp:Label ID="ListlblQuantity" runat="server" Text='<%# Eval("Quantity") %>' /></td>
                        <td><asp:Label ID="ListlblPrice" runat="server" Text='<%# Eval("Price") %>' /></td>
                        <td><asp:Label ID="ListlblSubtotal" runat="server" Text='<%# Eval("Subtotal") %>' /></td>
                        <td><asp:LinkButton ID="btnDeleteSalesItem" runat="server" Text="Delete" OnCommand="btnDeleteSalesItem_Command" CommandArgument='<%# Container.DataItemIndex %>' /></td>
                    </tr>
                    <tr>
                        <td colspan="8">
                            <asp:Panel ID="panelGVSaleItemsMaterialsIncome" runat="server" style="display:none">
                                <asp:GridView ID="GVSaleItemsMaterialsIncome" runat="server" AutoGenerateColumns="false">
                                    <Columns>
                                        <asp:BoundField DataField="Id" HeaderText="Lot" />
                                        <asp:BoundField DataField="SupplierName" HeaderText="Supplier" />
                                        <asp:BoundField DataField="ImportNo" HeaderText="Import No" />
                                        <asp:BoundField DataField="SerialNumber" HeaderText="Serial Number" />
                                        <asp:BoundField DataField="QuotationNo" HeaderText="Quotation No" />
                                        <asp:BoundField DataField="AdditionalComments" HeaderText="Comments" />
                                    </Columns>
                                </asp:GridView>
                            </asp:Panel>
                        </td>
                    </tr>
                </ItemTemplate>
            </asp:ListView>
            <p>Items: <asp:Label ID="lblCountSaleItems" runat="server" /> &nbsp; Total: <asp:Label ID="lblTotalSaleItems" runat="server" /></p>
            <p>Net Days Credit: <asp:TextBox ID="FormNetDaysCredit" runat="server" /></p>
            <p>Date of Delivery: <asp:TextBox ID="FormDateOfDelivery" runat="server" /></p>
            <p>Date Billing: <asp:TextBox ID="FormDateBilling" runat="server" /></p>
            <p>Tax Id Invoiced: <asp:TextBox ID="FormTaxIdInvoiced" runat="server" /></p>
            <p>
                <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
            </p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
