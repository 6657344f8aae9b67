<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="StudentSelector.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.StudentSelector" %>
<%@ Register Src="~/WebUserControls/PopupControl.ascx" TagPrefix="uc" TagName="PopupControl" %>
<script type="text/javascript">
    function setValues(name, id) {
        document.getElementById('<%= txtOrganizationName.ClientID %>').value = name;
        document.getElementById('<%= hdnOrganizationId.ClientID %>').value = id;
    }
</script>
<asp:HiddenField ID="hdnOfferedCourseId" runat="server" />
<table>
    <tr><td>Birim</td><td><asp:TextBox ID="txtOrganizationName" runat="server" /><uc:PopupControl ID="PopupControl1" runat="server" /></td></tr>
    <tr><td>Adı</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
    <tr><td>Soyadı</td><td><asp:TextBox ID="txtLastname" runat="server" /></td></tr>
    <tr><td>Seviye</td><td><asp:DropDownList ID="ddlLevel" runat="server" /></td></tr>
</table>
<asp:HiddenField ID="hdnOrganizationId" runat="server" />
<asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
<asp:GridView ID="gwPersons" runat="server" AutoGenerateColumns="false" DataKeyNames="Id">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate><asp:CheckBox ID="chkAdd" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="Name" HeaderText="Adı" />
        <asp:BoundField DataField="LastName" HeaderText="Soyadı" />
    </Columns>
</asp:GridView>
