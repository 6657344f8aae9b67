<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WelcomeMessage.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.WelcomeMessage" %>
<p>RENTERO'ya hoş geldiniz.</p>
