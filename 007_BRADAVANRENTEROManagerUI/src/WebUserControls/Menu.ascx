<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Menu.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.Menu" %>
