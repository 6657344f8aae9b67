<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PreviewMediaFile.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.PreviewMediaFile" %>
<% if (CanSeeNewItemMenu) { %>
<a href="<%: CurrentWebUrl %>/_layouts/Upload.aspx?List=<%: MediaLibraryGuid %>&amp;RootFolder=">Yeni medya dosyası</a>
<% } %>
<asp:GridView ID="mediaGridView" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:TemplateField HeaderText="Dosya">
            <ItemTemplate><asp:HyperLink ID="lnkMedia" runat="server" NavigateUrl='<%# URL + encodeTurkishCharacters(MediaLibrary + "/" + Eval("FileLeafRef")) %>' Text='<%# Eval("FileLeafRef") %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="Created" HeaderText="Tarih" />
    </Columns>
</asp:GridView>
