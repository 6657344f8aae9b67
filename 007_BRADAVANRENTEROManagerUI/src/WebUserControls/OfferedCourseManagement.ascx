<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OfferedCourseManagement.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.OfferedCourseManagement" %>
<%@ Register Src="~/WebUserControls/OrganizationTree.ascx" TagPrefix="uc" TagName="OrganizationTree" %>
<%@ Register Src="~/WebUserControls/CourseList.ascx" TagPrefix="uc" TagName="CourseList" %>
<%@ Register Src="~/WebUserControls/OfferedCourseList.ascx" TagPrefix="uc" TagName="OfferedCourseList" %>
<asp:MultiView ID="offeredCourseMultiView" runat="server">
    <asp:View ID="courseListView" runat="server">
        <uc:OrganizationTree ID="OrganizationTree1" runat="server" />
        <uc:CourseList ID="CourseList1" runat="server" />
        <asp:HiddenField ID="hdnCourseId" runat="server" />
    </asp:View>
    <asp:View ID="offeredCourseListView" runat="server">
        <asp:Label ID="lblOfferedCourseWarning" runat="server" Visible="false" />
        <uc:OfferedCourseList ID="OfferedCourseList1" runat="server" />
        <asp:HiddenField ID="hdnOfferedCourseId" runat="server" />
        <asp:HiddenField ID="hdnCourseList" runat="server" />
        <asp:Button ID="btnPreviousCourse" runat="server" OnClick="btnPreviousCourse_Click" />
        <asp:Button ID="btnNew" runat="server" OnClick="btnNew_Click" />
    </asp:View>
    <asp:View ID="offeredCourseFormView" runat="server">
        <asp:Panel ID="pnlOfferedCourseInfo" runat="server">
            <asp:Label ID="lblOfferedCourseFormWarning" runat="server" Visible="false" />
            <table>
                <tr><td><asp:Label ID="lblCourseName" runat="server" /></td><td><asp:TextBox ID="txtCourseName" runat="server" ReadOnly="true" /></td></tr>
            </table>
            <asp:Panel ID="pnlWebUrl" runat="server">
                <asp:Label ID="lblOfferedName" runat="server" />
                <asp:TextBox ID="txtOfferedName" runat="server" ReadOnly="true" />
            </asp:Panel>
            <table>
                <tr><td><asp:Label ID="lblDescription" runat="server" /></td><td><SharePoint:InputFormTextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></td></tr>
                <tr><td><asp:Label ID="lblStartDate" runat="server" /></td><td><asp:TextBox ID="txtStartDate" runat="server" /></td></tr>
                <tr><td><asp:Label ID="lblEndDate" runat="server" /></td><td><asp:TextBox ID="txtEndDate" runat="server" /></td></tr>
                <tr><td><asp:Label ID="lblActive" runat="server" /></td><td><asp:RadioButton ID="rbActive" runat="server" GroupName="Active" Checked="true" /><asp:RadioButton ID="rbNotActive" runat="server" GroupName="Active" /></td></tr>
            </table>
            <asp:HiddenField ID="hdnCoursePopup" runat="server" Value="OK" />
            <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
        </asp:Panel>
    </asp:View>
</asp:MultiView>
