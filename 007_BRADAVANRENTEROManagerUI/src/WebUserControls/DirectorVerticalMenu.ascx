<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DirectorVerticalMenu.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.DirectorVerticalMenu" %>
