<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AnnouncementManagement.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.AnnouncementManagement" %>
<%@ Register Src="~/WebUserControls/AnnouncementList.ascx" TagPrefix="uc" TagName="AnnouncementList" %>
<%@ Register Src="~/WebUserControls/AnnouncementInfo.ascx" TagPrefix="uc" TagName="AnnouncementInfo" %>
<asp:MultiView ID="multiViewAnnouncement" runat="server">
    <asp:View ID="viewAnnouncementList" runat="server">
        <asp:Label ID="lblAnnouncementWarning" runat="server" Visible="false" />
        <uc:AnnouncementList ID="AnnouncementList1" runat="server" />
        <asp:HiddenField ID="hiddenId" runat="server" Value="0" />
        <asp:Button ID="buttonCreate" runat="server" OnClick="CreateAnnouncement" />
    </asp:View>
    <asp:View ID="viewAnnouncementInfo" runat="server">
        <uc:AnnouncementInfo ID="AnnouncementInfo1" runat="server" />
        <asp:Button ID="buttonSave" runat="server" OnClick="SaveAnnouncement" />
        <asp:Button ID="buttonBack" runat="server" OnClick="ChangeViewToList" />
        <% if (AnnouncementId != 0) { %>
        <asp:Button ID="buttonDelete" runat="server" Text="Sil" OnClick="DeleteAnnouncement" OnClientClick="return confirm('Kayıt silinsin mi?');" />
        <% } %>
    </asp:View>
</asp:MultiView>
