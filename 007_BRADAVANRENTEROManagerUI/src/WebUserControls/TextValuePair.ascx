<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TextValuePair.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.TextValuePair" %>
<asp:TextBox ID="txtText" runat="server" />
<asp:HiddenField ID="hdnValue" runat="server" />
