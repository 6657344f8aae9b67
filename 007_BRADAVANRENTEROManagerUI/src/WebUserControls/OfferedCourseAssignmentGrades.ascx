<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OfferedCourseAssignmentGrades.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.OfferedCourseAssignmentGrades" %>
<%@ Register Src="~/WebUserControls/AssignmentGrades.ascx" TagPrefix="uc" TagName="AssignmentGrades" %>
<%@ Register Src="~/WebUserControls/MemberOfferedCourseGradeBook.ascx" TagPrefix="uc" TagName="MemberOfferedCourseGradeBook" %>
<% if (IsInstructorInCourse) { %>
<uc:AssignmentGrades ID="AssignmentGrades1" runat="server" />
<% } %>
<uc:MemberOfferedCourseGradeBook ID="MemberOfferedCourseGradeBook1" runat="server" />
