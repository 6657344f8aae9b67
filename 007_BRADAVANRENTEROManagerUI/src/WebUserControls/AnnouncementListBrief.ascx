<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AnnouncementListBrief.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.AnnouncementListBrief" %>
<asp:Label ID="lblAnnouncementWarning" runat="server" Visible="false" />
<asp:GridView ID="gvAnnouncements" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField DataField="TITLE" HeaderText="Başlık" />
        <asp:BoundField DataField="SOURCE" HeaderText="Kaynak" />
        <asp:BoundField DataField="CREATIONDATE" HeaderText="Tarih" />
    </Columns>
</asp:GridView>
