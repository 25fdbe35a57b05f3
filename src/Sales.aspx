<%@ Page Title="Sales" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Sales.aspx.cs" Inherits="PELROLIN.Sales" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManagerProxy ID="ScriptManagerProxySales" runat="server" />
    <asp:UpdateProgress ID="UpdateProgressSales" runat="server" AssociatedUpdatePanelID="UpdatePanelSales">
        <ProgressTemplate>Loading...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:UpdatePanel ID="UpdatePanelSales" runat="server">
        <ContentTemplate>
            <h2>Sales</h2>
            <asp:Button ID="btnNewSales" runat="server" Text="New" OnClick="btnNewSales_Click" />
            Customer: <asp:DropDownList ID="ddlCustomers" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCustomers_SelectedIndexChanged" />
            Status: <asp:DropDownList ID="ddlPaymentStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCustomers_SelectedIndexChanged" />
            Created from: <asp:TextBox ID="dtFrom" runat="server" AutoPostBack="true" OnTextChanged="Date_TextChanged" Width="90" />
            to: <asp:TextBox ID="dtTo" runat="server" AutoPostBack="true" OnTextChanged="Date_TextChanged" Width="90" />
            <asp:GridView ID="GVSales" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" DataKeyNames="Id"
                OnRowCommand="GVSales_RowCommand" OnPageIndexChanging="GVSales_PageIndexChanging" OnDataBound="GVSales_DataBound">
                <Columns>
                    <asp:BoundField DataField="Id" HeaderText="Id" />
                    <asp:ButtonField CommandName="Payment" DataTextField="PaymentStatus" HeaderText="Status" />
                    <asp:BoundField DataField="CustomerName" HeaderText="Customer" />
                    <asp:BoundField DataField="DateOfDelivery" HeaderText="Delivery" />
                    <asp:BoundField DataField="NetDaysCredit" HeaderText="Credit Days" />
                    <asp:BoundField DataField="DaysPassed" HeaderText="Days Passed" />
                    <asp:BoundField DataField="RemainingDays" HeaderText="Remaining Days" />
                    <asp:BoundField DataField="DatePaymentDue" HeaderText="Payment Due" />
                    <asp:BoundField DataField="TotalQuoted" HeaderText="Total" />
                    <asp:BoundField DataField="PaymentDate" HeaderText="Payment Date" />
                    <asp:BoundField DataField="InvoicePaymentReceptionFolioID" HeaderText="Payment Folio" />
                    <asp:BoundField DataField="CreationDate" HeaderText="Created" />
                </Columns>
            </asp:GridView>
            <p>Count: <asp:Label ID="lblCount" runat="server" /> &nbsp; Total: <asp:Label ID="lblTotal" runat="server" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
