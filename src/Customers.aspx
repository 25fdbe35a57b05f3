<%@ Page Title="Customers" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Customers.aspx.cs" Inherits="PELROLIN.Customers" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManagerProxy ID="ScriptManagerProxy1" runat="server" />
    <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="UpdatePanel1">
        <ProgressTemplate>Loading...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h2>Customers</h2>
            <asp:Button ID="btnNewCustomer" runat="server" Text="New" OnClick="btnNewCustomer_Click" />
            <asp:TextBox ID="txtSearchCustomer" runat="server" placeholder="Customer Name" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:Button ID="btnClearSearch" runat="server" Text="Clear" OnClick="btnClearSearch_Click" />
            <asp:GridView ID="GVCustomers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnRowCommand="GVCustomers_RowCommand" OnPageIndexChanging="GVCustomers_PageIndexChanging">
                <Columns>
                    <asp:BoundField DataField="Id" HeaderText="Id" HtmlEncode="false" />
                    <asp:BoundField DataField="CustomerName" HeaderText="Customer Name" />
                    <asp:BoundField DataField="CustomerAbbrevation" HeaderText="Abbrevation" />
                    <asp:BoundField DataField="TaxId" HeaderText="Tax ID" />
                    <asp:BoundField DataField="Currency" HeaderText="Currency" />
                    <asp:ButtonField CommandName="EditCustomer" Text="Edit" />
                </Columns>
            </asp:GridView>
            <p>Count: <asp:Label ID="lblCount" runat="server" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
