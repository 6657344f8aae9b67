<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SearchUser.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.SearchUser" %>
<%@ Register Src="~/WebUserControls/UserManagement.ascx" TagPrefix="uc" TagName="UserManagement" %>
<asp:Panel ID="pnlAdvanced" runat="server">
    <uc:UserManagement ID="UserManagement1" runat="server" />
</asp:Panel>
<asp:GridView ID="gwPersons" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" OnSelectedIndexChanged="gwPersons_SelectedIndexChanged" OnRowDataBound="gwPersons_RowDataBound">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate><asp:CheckBox ID="chkAdd" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Rol">
            <ItemTemplate>
                <asp:Image ID="imgStudent" runat="server" AlternateText="Öğrenci" />
                <asp:Image ID="imgInstructor" runat="server" AlternateText="Öğretmen" />
                <asp:Image ID="imgDirector" runat="server" AlternateText="İdareci" />
            </ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="Name" HeaderText="Ad" />
        <asp:BoundField DataField="LastName" HeaderText="Soyad" />
        <asp:BoundField DataField="UserName" HeaderText="Kullanıcı Adı" />
        <asp:BoundField DataField="Email" HeaderText="E-Posta" />
        <asp:CommandField ShowSelectButton="true" SelectText="Seç" />
    </Columns>
</asp:GridView>
<asp:Button ID="btnChangePasswords" runat="server" OnClick="btnChangePasswords_Click" />
