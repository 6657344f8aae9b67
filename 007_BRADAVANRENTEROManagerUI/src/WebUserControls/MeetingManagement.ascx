<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MeetingManagement.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.MeetingManagement" %>
