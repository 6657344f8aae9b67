<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AnnouncementList.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.AnnouncementList" %>
<asp:GridView ID="gridViewAnnouncement" runat="server" AutoGenerateColumns="false" OnRowCommand="gridViewAnnouncement_RowCommand">
    <Columns>
        <asp:BoundField DataField="Title" HeaderText="Başlık" />
        <asp:BoundField DataField="ExpiryDate" HeaderText="Son Yayın Tarihi" DataFormatString="{0:d}" />
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="lnkEditAnnouncement" runat="server" CommandName="EditAnnouncement" CommandArgument='<%# Eval("Id") %>' Text="Düzenle" />
                <asp:LinkButton ID="lnkDeleteAnnouncement" runat="server" CommandName="DeleteAnnouncement" CommandArgument='<%# Eval("Id") %>' Text="Sil" OnClientClick="return confirm('Kayıt silinsin mi?');" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
