<%@ Page Title="Materials" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Materials.aspx.cs" Inherits="PELROLIN.Materials" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManagerProxy ID="ScriptManagerProxy1" runat="server" />
    <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="UpdatePanel1">
        <ProgressTemplate>Loading...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h2>Materials</h2>
            <asp:Button ID="btnNewMaterials" runat="server" Text="New" OnClick="btnNewMaterials_Click" />
            <asp:TextBox ID="txtSearchMaterials" runat="server" placeholder="Part Number" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:Button ID="btnClearSearch" runat="server" Text="Clear" OnClick="btnClearSearch_Click" />
            <asp:GridView ID="GVMaterials" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnRowCommand="GVMaterials_RowCommand" OnPageIndexChanging="GVMaterials_PageIndexChanging">
                <Columns>
                    <asp:BoundField DataField="Id" HeaderText="Id" HtmlEncode="false" />
                    <asp:BoundField DataField="PartNumber" HeaderText="Part Number" />
                    <asp:BoundField DataField="Description" HeaderText="Description" />
                    <asp:TemplateField HeaderText="Quantity">
                        <ItemTemplate>
                            <asp:Label ID="lblQuantity" runat="server" Text='<%# Eval("Quantity") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="CreationDate" HeaderText="Created" />
                    <asp:BoundField DataField="ModifiedDate" HeaderText="Modified" />
                    <asp:ButtonField CommandName="EditMaterials" Text="Edit" />
                </Columns>
            </asp:GridView>
            <p>Count: <asp:Label ID="lblCount" runat="server" /> &nbsp; Total quantity: <asp:Label ID="lblQuantity" runat="server" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
