<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MemberOfferedCourseGradeBook.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.MemberOfferedCourseGradeBook" %>
