<%@ Page Title="Material" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="MaterialsEdit.aspx.cs" Inherits="PELROLIN.MaterialsEdit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManagerProxy ID="ScriptManagerProxyMaterialsEdit" runat="server" />
    <asp:UpdatePanel ID="UpdatePanelMaterialsEdit" runat="server">
        <ContentTemplate>
            <h2>Edit Material</h2>
            <p>Id: <asp:TextBox ID="FormMaterialID" runat="server" ReadOnly="true" /></p>
            <p>Part Number: <asp:TextBox ID="FormPartNumber" runat="server" /></p>
            <p>Description: <asp:TextBox ID="FormDescription" runat="server" /></p>
            <p>Quantity: <asp:TextBox ID="FormQuantity" runat="server" ReadOnly="true" /></p>
            <p>Price: <asp:TextBox ID="FormPrice" runat="server" AutoPostBack="true" OnTextChanged="FormPrice_TextChanged" /></p>
            <h3>Customer Part Numbers</h3>
            <asp:Button ID="btnSelectPNCustomer" runat="server" Text="Select Customer" />
            <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtenderPNCustomers" runat="server" TargetControlID="btnSelectPNCustomer" PopupControlID="PanelPNCustomers" CancelControlID="btnCancelPNCustomerSelectCustomer" />
            <asp:Panel ID="PanelPNCustomers" runat="server">
                <h3>Customers</h3>
                <asp:Panel ID="PanelSearchPNCustomers" runat="server" DefaultButton="btnSearchPNCustomer">
                    <asp:TextBox ID="txtSearchPNCustomer" runat="server" placeholder="Customer Name" />
                    <asp:Button ID="btnSearchPNCustomer" runat="server" Text="Search" OnClick="btnSearchPNCustomer_Click" />
                    <asp:Button ID="btnClearSearchPNCustomer" runat="server" Text="Clear" OnClick="btnClearSearchPNCustomer_Click" />
                </asp:Panel>
                <asp:GridView ID="GVPNCustomers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnRowCommand="GVPNCustomers_RowCommand" OnPageIndexChanging="GVPNCustomers_PageIndexChanging">
                    <Columns>
                        <asp:BoundField DataField="Id" HeaderText="Id" HtmlEncode="false" />
                        <asp:ButtonField CommandName="SelectPNCustomer" DataTextField="CustomerName" HeaderText="Customer Name" />
                        <asp:BoundField DataField="CustomerAbbrevation" HeaderText="Abbrevation" />
                    </Columns>
                </asp:GridView>
                <p>Count: <asp:Label ID="lblPNCustomersCount" runat="server" /></p>
                <asp:Button ID="btnCancelPNCustomerSelectCustomer" runat="server" Text="Cancel" />
            </asp:Panel>
            <asp:Panel ID="PanelAddPNCustomer" runat="server">
                Customer: <asp:TextBox ID="FormPNCustomerIdCustomer" runat="server" ReadOnly="true" Width="40" />
                <asp:TextBox ID="FormPNCustomerCustomerName" runat="server" ReadOnly="true" />
                Part Number: <asp:TextBox ID="FormPNCustomerPartNumber" runat="server" />
                <asp:Button ID="btnAddPNCustomer" runat="server" Text="Add" OnClick="btnAddPNCustomer_Click" />
            </asp:Panel>
            <asp:GridView ID="GVCustomersPartNumbers" runat="server" AutoGenerateColumns="false" OnRowCommand="GVCustomersPartNumbers_RowCommand">
                <Columns>
                    <asp:BoundField DataField="IdCustomer" HeaderText="Id" />
                    <asp:BoundField DataField="CustomerName" HeaderText="Customer" />
                    <asp:BoundField DataField="PartNumber" HeaderText="Part Number" />
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lbDeletePartNumber" runat="server" Text="Delete" CommandName="DeleteCustomerPartNumber" CommandArgument='<%# Eval("Id") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <h3>Customer Prices</h3>
            <asp:Button ID="btnSelectCustomer" runat="server" Text="Select Customer" />
            <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtenderMaterialsEdit" runat="server" TargetControlID="btnSelectCustomer" PopupControlID="PanelSelectCustomers" CancelControlID="btnCancelSelectCustomer" />
            <asp:Panel ID="PanelSelectCustomers" runat="server">
                <h3>Customers</h3>
                <asp:Panel ID="PanelSearchCustomer" runat="server" DefaultButton="btnSearch">
                    <asp:TextBox ID="txtSearchCustomer" runat="server" placeholder="Customer Name" />
                    <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
                    <asp:Button ID="btnClearSearch" runat="server" Text="Clear" OnClick="btnClearSearch_Click" />
                </asp:Panel>
                <asp:GridView ID="GVCustomers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnRowCommand="GVCustomers_RowCommand" OnPageIndexChanging="GVCustomers_PageIndexChanging">
                    <Columns>
                        <asp:BoundField DataField="Id" HeaderText="Id" HtmlEncode="false" />
                        <asp:ButtonField CommandName="SelectCustomer" DataTextField="CustomerName" HeaderText="Customer Name" />
                        <asp:BoundField DataField="CustomerAbbrevation" HeaderText="Abbrevation" />
                    </Columns>
                </asp:GridView>
                <p>Count: <asp:Label ID="lblCount" runat="server" /></p>
                <asp:Button ID="btnCancelSelectCustomer" runat="server" Text="Cancel" />
            </asp:Panel>
            <asp:Panel ID="PanelAddCustomerPrice" runat="server">
                Customer: <asp:TextBox ID="FormIdCustomer" runat="server" ReadOnly="true" Width="40" />
                <asp:TextBox ID="FormCustomerName" runat="server" ReadOnly="true" />
                Price: <asp:TextBox ID="FormCustomerPrice" runat="server" />
                <asp:Button ID="btnAddCustomerPrice" runat="server" Text="Add" OnClick="btnAddCustomerPrice_Click" />
            </asp:Panel>
            <asp:GridView ID="GVCustomersPrices" runat="server" AutoGenerateColumns="false" OnRowCommand="GVCustomersPrices_RowCommand">
                <Columns>
                    <asp:BoundField DataField="IdCustomer" HeaderText="Id" />
                    <asp:BoundField DataField="CustomerName" HeaderText="Customer" />
                    <asp:BoundField DataField="Price" HeaderText="Price" />
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lbDeletePrice" runat="server" Text="Delete" CommandName="DeleteCustomerPrice" CommandArgument='<%# Eval("Id") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <p>
                <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
            </p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
