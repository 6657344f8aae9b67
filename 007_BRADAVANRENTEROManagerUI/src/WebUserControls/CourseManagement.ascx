<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CourseManagement.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.CourseManagement" %>
<%@ Register Src="~/WebUserControls/OrganizationTree.ascx" TagPrefix="uc" TagName="OrganizationTree" %>
<%@ Register Src="~/WebUserControls/CourseList.ascx" TagPrefix="uc" TagName="CourseList" %>
<asp:MultiView ID="courseMultiView" runat="server">
    <asp:View ID="courseListView" runat="server">
        <uc:OrganizationTree ID="OrganizationTree1" runat="server" />
        <asp:Label ID="lblMessage" runat="server" Visible="false" />
        <uc:CourseList ID="CourseList1" runat="server" />
        <asp:Button ID="btnNew" runat="server" Enabled="false" OnClick="btnNew_Click" />
        <asp:HiddenField ID="hdnCourse" runat="server" />
    </asp:View>
    <asp:View ID="courseFormView" runat="server">
        <asp:Label ID="lblFormWarning" runat="server" Visible="false" />
        <table>
            <tr><td><asp:Label ID="lblOrganizationName" runat="server" /></td><td><asp:TextBox ID="txtOrganizationName" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Label ID="lblName" runat="server" /></td><td><asp:TextBox ID="txtCourseName" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblDescription" runat="server" /></td><td><SharePoint:InputFormTextBox ID="txtInformation" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Label ID="lblGradeSchema" runat="server" /></td><td><asp:DropDownList ID="ddlGradeSchema" runat="server" AppendDataBoundItems="true"><asp:ListItem Text=" " Value="0" /></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="lblLevel" runat="server" /></td><td><asp:DropDownList ID="ddlLevel" runat="server" AppendDataBoundItems="true"><asp:ListItem Text=" " Value="0" /></asp:DropDownList></td></tr>
        </table>
        <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="Sil" OnClick="btnDelete_Click" OnClientClick="return confirm('Kayıt silinsin mi?');" />
    </asp:View>
</asp:MultiView>
<asp:HiddenField ID="hdnTrueFalse" runat="server" />
<asp:HiddenField ID="hdnOrganizationId" runat="server" />
<asp:HiddenField ID="hdnCourseId" runat="server" />
<asp:HiddenField ID="hdnCourseDelete" runat="server" Value="OK" />
