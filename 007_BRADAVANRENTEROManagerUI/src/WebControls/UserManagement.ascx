<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="UserManagement.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebControls.UserManagement" %>
<%@ Register Src="~/WebUserControls/PopupControl.ascx" TagPrefix="uc" TagName="PopupControl" %>
<%@ Register Src="~/WebUserControls/SearchUser.ascx" TagPrefix="uc" TagName="SearchUser" %>
<asp:MultiView ID="MultiView2" runat="server" ActiveViewIndex="0">
    <asp:View ID="View3" runat="server">
        <script type="text/javascript">
            function setValues(name, id) {
                document.getElementById('<%= txtOrganizationName.ClientID %>').value = name;
                document.getElementById('<%= hdnOrganizationId.ClientID %>').value = id;
            }
        </script>
        <table>
            <tr><td><asp:Label ID="lblName" runat="server" /></td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblLastname" runat="server" /></td><td><asp:TextBox ID="txtLastname" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblUsername" runat="server" /></td><td><asp:TextBox ID="txtUsername" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblSipAddress" runat="server" /></td><td><asp:TextBox ID="txtSipAddress" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblPassword" runat="server" /></td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
            <tr><td><asp:Label ID="lblEMail" runat="server" /></td><td><asp:TextBox ID="txtEmail" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblAddress" runat="server" /></td><td><asp:TextBox ID="txtAddress" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblPhoneNo" runat="server" /></td><td><asp:TextBox ID="txtPhone" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblOrganization" runat="server" /></td><td><asp:TextBox ID="txtOrganizationName" runat="server" /><uc:PopupControl ID="ucPopupControl" runat="server" /></td></tr>
        </table>
        <asp:CheckBoxList ID="chklist" runat="server">
            <asp:ListItem Value="Director" />
            <asp:ListItem Value="Instructor" />
            <asp:ListItem Value="Student" />
        </asp:CheckBoxList>
        <asp:Panel ID="pnlLevel" runat="server">
            <asp:Label ID="lblStudentLevel" runat="server" />
            <asp:DropDownList ID="ddlLevels" runat="server" />
            <asp:RequiredFieldValidator ID="requiredFieldLevel" runat="server" ControlToValidate="ddlLevels" ErrorMessage="*" />
        </asp:Panel>
        <asp:Label ID="lblMessage" runat="server" Visible="false" />
        <asp:HiddenField ID="hdnOrganizationId" runat="server" />
        <asp:HiddenField ID="hdnPersonId" runat="server" />
        <asp:HiddenField ID="hdnUserSelection" runat="server" />
        <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    </asp:View>
    <asp:View ID="View1" runat="server">
        <uc:SearchUser ID="SearchUser1" runat="server" />
    </asp:View>
</asp:MultiView>
