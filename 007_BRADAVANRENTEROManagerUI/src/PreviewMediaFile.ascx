<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PreviewMediaFile.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.PreviewMediaFile" %>
<% if (CanSeeNewItemMenu) { %>
<a href="<%: CurrentWebUrl %>/_layouts/Upload.aspx?List=<%: MediaLibraryGuid %>&amp;RootFolder=">Yeni medya dosyası</a>
<% } %>
<asp:GridView ID="mediaGridView" runat="server" AutoGenerateColumns="true" />
