<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SearchOrganization.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.SearchOrganization" %>
<asp:Label ID="lblOrganizationName" runat="server" />
<asp:TextBox ID="txtOrganizationName" runat="server" />
<asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
<asp:GridView ID="gwOrganizations" runat="server" AutoGenerateColumns="false" DataKeyNames="Id,Name" OnRowCommand="gwOrganizations_RowCommand">
    <Columns>
        <asp:BoundField DataField="Name" HeaderText="Birim Adı" />
        <asp:CommandField ShowSelectButton="true" SelectText="Seç" />
    </Columns>
</asp:GridView>
<asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" />
