<%@ Page Title="Suppliers" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Suppliers.aspx.cs" Inherits="PELROLIN.Suppliers" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManagerProxy ID="ScriptManagerProxy1" runat="server" />
    <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="UpdatePanel1">
        <ProgressTemplate>Loading...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h2>Suppliers</h2>
            <asp:Button ID="btnNewSupplier" runat="server" Text="New" OnClick="btnNewSupplier_Click" />
            <asp:TextBox ID="txtSearchSupplier" runat="server" placeholder="Supplier Name" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:Button ID="btnClearSearch" runat="server" Text="Clear" OnClick="btnClearSearch_Click" />
            <asp:GridView ID="GVSuppliers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnRowCommand="GVSuppliers_RowCommand" OnPageIndexChanging="GVSuppliers_PageIndexChanging">
                <Columns>
                    <asp:BoundField DataField="Id" HeaderText="Id" HtmlEncode="false" />
                    <asp:BoundField DataField="SupplierName" HeaderText="Supplier Name" />
                    <asp:BoundField DataField="SupplierAbbrevation" HeaderText="Abbrevation" />
                    <asp:BoundField DataField="TaxId" HeaderText="Tax ID" />
                    <asp:BoundField DataField="Currency" HeaderText="Currency" />
                    <asp:ButtonField CommandName="EditSupplier" Text="Edit" />
                </Columns>
            </asp:GridView>
            <p>Count: <asp:Label ID="lblCount" runat="server" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
