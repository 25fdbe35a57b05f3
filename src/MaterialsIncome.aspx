<%@ Page Title="Materials Income" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="MaterialsIncome.aspx.cs" Inherits="PELROLIN.MaterialsIncome" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManagerProxy ID="ScriptManagerProxy1" runat="server" />
    <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="UpdatePanel1">
        <ProgressTemplate>Loading...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h2>Materials Income</h2>
            <asp:Button ID="btnNewMaterial" runat="server" Text="New" OnClick="btnNewMaterial_Click" />
            <asp:TextBox ID="txtSearchMaterial" runat="server" placeholder="Part Number" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:Button ID="btnClearSearch" runat="server" Text="Clear" OnClick="btnClearSearch_Click" />
            <asp:GridView ID="GVMaterials" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnRowCommand="GVMaterials_RowCommand" OnPageIndexChanging="GVMaterials_PageIndexChanging">
                <Columns>
                    <asp:BoundField DataField="Id" HeaderText="Id" HtmlEncode="false" />
                    <asp:BoundField DataField="PartNumber" HeaderText="PartNumber" />
                    <asp:BoundField DataField="Description" HeaderText="Description" />
                    <asp:BoundField DataField="Quantity" HeaderText="Quantity" />
                    <asp:BoundField DataField="SupplierName" HeaderText="SupplierName" />
                    <asp:BoundField DataField="DateIncomming" HeaderText="DateIncomming" />
                    <asp:BoundField DataField="ImportNo" HeaderText="ImportNo" />
                    <asp:BoundField DataField="RackLocation" HeaderText="RackLocation" />
                </Columns>
            </asp:GridView>
            <p>Count: <asp:Label ID="lblCount" runat="server" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
