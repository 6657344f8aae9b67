<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OfferedCourseMemberManagement.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.OfferedCourseMemberManagement" %>
<%@ Register Src="~/WebUserControls/OrganizationTree.ascx" TagPrefix="uc" TagName="OrganizationTree" %>
<%@ Register Src="~/WebUserControls/CourseList.ascx" TagPrefix="uc" TagName="CourseList" %>
<%@ Register Src="~/WebUserControls/OfferedCourseList.ascx" TagPrefix="uc" TagName="OfferedCourseList" %>
<%@ Register Src="~/WebUserControls/StudentSelector.ascx" TagPrefix="uc" TagName="StudentSelector" %>
<%@ Register Src="~/WebUserControls/InstructorSelector.ascx" TagPrefix="uc" TagName="InstructorSelector" %>
<%@ Register Src="~/WebUserControls/CourseMembersList.ascx" TagPrefix="uc" TagName="CourseMembersList" %>
<asp:MultiView ID="offeredCourseMemberMultiView" runat="server">
    <asp:View ID="courseListView" runat="server">
        <uc:OrganizationTree ID="OrganizationTree1" runat="server" />
        <uc:CourseList ID="CourseList1" runat="server" />
        <asp:HiddenField ID="hdnCourseId" runat="server" />
        <asp:Button ID="nextCourseButton" runat="server" Text="İleri" OnClick="nextCourseButton_Click" />
    </asp:View>
    <asp:View ID="offeredCourseListView" runat="server">
        <uc:OfferedCourseList ID="OfferedCourseList1" runat="server" />
        <asp:HiddenField ID="hdnOfferedCourseId" runat="server" />
        <asp:Button ID="previousCourseButton" runat="server" OnClick="previousOfferedCourseButton_Click" />
    </asp:View>
    <asp:View ID="offeredCourseStudentListView" runat="server">
        <asp:Label ID="lblOfferedCourseStudentWarning" runat="server" Visible="false" />
        <uc:StudentSelector ID="StudentSelector1" runat="server" />
        <asp:Button ID="btnAddStudents" runat="server" Visible="false" OnClick="btnAddStudents_Click" />
        <uc:CourseMembersList ID="offeredCourseStudentList" runat="server" MemberType="Student" />
        <asp:HiddenField ID="hdnStudent" runat="server" Value="OK" />
        <asp:Button ID="btnPreviousCourse_Student" runat="server" OnClick="btnPreviousOfferedCourse_Click" />
        <asp:Button ID="btnDeleteStudents" runat="server" OnClick="btnDeleteStudents_Click" OnClientClick="return confirm('Seçili öğrenciler dersten silinsin mi?');" />
    </asp:View>
    <asp:View ID="offeredCourseInstructorListView" runat="server">
        <asp:Label ID="lblOfferedCourseInstructorWarning" runat="server" Visible="false" />
        <uc:InstructorSelector ID="InstructorSelector1" runat="server" />
        <asp:Button ID="btnAddInstructors" runat="server" Visible="false" OnClick="btnAddInstructors_Click" />
        <uc:CourseMembersList ID="offeredCourseInstructorList" runat="server" MemberType="Instructor" />
        <asp:HiddenField ID="hdnInstructor" runat="server" Value="OK" />
        <asp:Button ID="btnPreviousCourse_Instructor" runat="server" OnClick="btnPreviousOfferedCourse_Click" />
        <asp:Button ID="btnDeleteInstructors" runat="server" OnClick="btnDeleteInstructors_Click" OnClientClick="return confirm('Seçili öğretmenler dersten alınsın mı?');" />
    </asp:View>
</asp:MultiView>
