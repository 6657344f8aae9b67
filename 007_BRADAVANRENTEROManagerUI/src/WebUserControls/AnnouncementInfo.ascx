<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AnnouncementInfo.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.AnnouncementInfo" %>
<asp:HiddenField ID="hiddenAnnouncementId" runat="server" Value="0" />
<table>
    <tr><td><asp:Label ID="labelTitle" runat="server" /></td><td><asp:TextBox ID="textBoxTitle" runat="server" /></td></tr>
    <tr><td><asp:Label ID="labelExpiry" runat="server" /></td><td><asp:TextBox ID="textBoxExpiry" runat="server" /></td></tr>
    <tr><td><asp:Label ID="labelBody" runat="server" /></td><td><SharePoint:InputFormTextBox ID="textBoxBody" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td><asp:CheckBox ID="checkBoxDirector" runat="server" /></td><td><asp:Label ID="labelDirector" runat="server" /></td></tr>
    <tr><td><asp:CheckBox ID="checkBoxInstructor" runat="server" /></td><td><asp:Label ID="labelInstructor" runat="server" /></td></tr>
    <tr><td><asp:CheckBox ID="checkBoxStudent" runat="server" /></td><td><asp:Label ID="labelStudent" runat="server" /></td></tr>
</table>
