<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="StudentGradeBook.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.StudentGradeBook" %>
