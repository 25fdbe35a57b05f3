<%@ Page Title="Sale Payment" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="SalesPayment.aspx.cs" Inherits="PELROLIN.SalesPayment" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Sale Payment</h2>
    <p>Sale: <asp:TextBox ID="FormIdSalesHeader" runat="server" ReadOnly="true" /></p>
    <p>Customer: <asp:TextBox ID="FormCustomerName" runat="server" ReadOnly="true" /></p>
    <p>Date of Delivery: <asp:TextBox ID="FormDateOfDelivery" runat="server" ReadOnly="true" /></p>
    <p>Total: <asp:TextBox ID="FormTotalQuoted" runat="server" ReadOnly="true" /></p>
    <p>Payment Status: <asp:TextBox ID="FormPaymentStatus" runat="server" ReadOnly="true" /></p>
    <p>Payment Date (yyyy-MM-dd): <asp:TextBox ID="FormPaymentDate" runat="server" /></p>
    <p>Invoice Payment Reception Folio ID: <asp:TextBox ID="FormInvoicePaymentReceptionFolioID" runat="server" /></p>
    <p>Month Declaration Period: <asp:TextBox ID="FormMonthDeclarationPeriod" runat="server" /></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
