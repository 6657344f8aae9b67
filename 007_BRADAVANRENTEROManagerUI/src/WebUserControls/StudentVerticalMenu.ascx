<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="StudentVerticalMenu.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.StudentVerticalMenu" %>
