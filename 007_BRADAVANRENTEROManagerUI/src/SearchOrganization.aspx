<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SearchOrganization.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.SearchOrganization" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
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
    </form>
</body>
</html>
