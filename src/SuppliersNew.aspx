<%@ Page Title="Supplier" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="SuppliersNew.aspx.cs" Inherits="PELROLIN.SuppliersNew" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManagerProxy ID="ScriptManagerProxy1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanelSuppliersNew" runat="server">
        <ContentTemplate>
            <h2>New Supplier</h2>
            <p>Supplier Name: <asp:TextBox ID="FormSupplierName" runat="server" /></p>
            <p>Abbrevation: <asp:TextBox ID="FormSupplierAbbrevation" runat="server" /></p>
            <p>Tax ID: <asp:TextBox ID="FormTaxID" runat="server" /></p>
            <p>Street: <asp:TextBox ID="FormStreet" runat="server" /></p>
            <p>Suburb: <asp:TextBox ID="FormSuburb" runat="server" /></p>
            <p>Municipality: <asp:TextBox ID="FormMunicipality" runat="server" /></p>
            <p>Zip Code: <asp:TextBox ID="FormZipCode" runat="server" /></p>
            <p>State: <asp:TextBox ID="FormState" runat="server" /></p>
            <p>Country: <asp:TextBox ID="FormCountry" runat="server" /></p>
            <p>Terms of Payment: <asp:TextBox ID="FormTermsPayment" runat="server" /></p>
            <p>Currency: <asp:TextBox ID="FormCurrency" runat="server" /></p>
            <h3>Sellers</h3>
            <asp:Button ID="btnNewSeller" runat="server" Text="New Seller" />
            <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtenderSellers" runat="server" TargetControlID="btnNewSeller" PopupControlID="panModalPopup" CancelControlID="btnCancelButton" />
            <asp:Panel ID="panModalPopup" runat="server">
                <p>Seller Name: <asp:TextBox ID="FormSellerName" runat="server" /></p>
                <p>Seller Email: <asp:TextBox ID="FormSellerEmail" runat="server" /></p>
                <p>Seller Phone: <asp:TextBox ID="FormSellerPhone" runat="server" /></p>
                <asp:Button ID="btnSaveSeller" runat="server" Text="Save" OnClick="btnSaveSeller_Click" />
                <asp:Button ID="btnCancelButton" runat="server" Text="Cancel" OnClick="btnCancelButton_Click" />
            </asp:Panel>
            <asp:GridView ID="GVSuppliersSellers" runat="server" AutoGenerateColumns="false" OnRowCommand="GVSuppliersSellers_RowCommand">
                <Columns>
                    <asp:BoundField DataField="SellerName" HeaderText="Name" />
                    <asp:BoundField DataField="SellerEmail" HeaderText="Email" />
                    <asp:BoundField DataField="SellerPhone" HeaderText="Phone" />
                    <asp:ButtonField CommandName="DeleteSeller" Text="Delete" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
