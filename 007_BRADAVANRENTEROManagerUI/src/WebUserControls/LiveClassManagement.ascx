<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="LiveClassManagement.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.LiveClassManagement" %>
<asp:MultiView ID="liveClassManagementMultiView" runat="server">
    <asp:View ID="liveClassListView" runat="server">
        <asp:Label ID="liveClassListWarningLabel" runat="server" Visible="false" />
        <asp:GridView ID="liveClassGridView" runat="server" AutoGenerateColumns="false" OnRowCommand="liveClassGridView_RowCommand">
            <Columns>
                <asp:BoundField DataField="Title" HeaderText="Başlık" />
                <asp:BoundField DataField="EventDate" HeaderText="Başlangıç" />
                <asp:BoundField DataField="EndDate" HeaderText="Bitiş" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEditLiveClass" runat="server" CommandName="editLiveClass" CommandArgument='<%# Eval("ID") %>' Text="Düzenle" />
                        <asp:LinkButton ID="lnkDeleteLiveClass" runat="server" CommandName="deleteLiveClass" CommandArgument='<%# Eval("ID") %>' Text="Sil" OnClientClick="return confirm('Kayıt silinsin mi?');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="createNewLiveClassButton" runat="server" Text="Yeni" OnClick="createNewLiveClassButton_Click" />
    </asp:View>
    <asp:View ID="liveClassFormView" runat="server">
        <table>
            <tr><td>Başlık</td><td><asp:TextBox ID="baslikTextBox" runat="server" /></td></tr>
            <tr><td>Başlangıç</td><td><asp:TextBox ID="baslangicTextBox" runat="server" /><asp:DropDownList ID="baslangicSaatDdl" runat="server" />:<asp:DropDownList ID="baslangicDakikaDdl" runat="server" /></td></tr>
            <tr><td>Bitiş</td><td><asp:TextBox ID="bitisTextBox" runat="server" /><asp:DropDownList ID="bitisSaatDdl" runat="server" />:<asp:DropDownList ID="bitisDakikaDdl" runat="server" /></td></tr>
            <tr><td>Açıklama</td><td><asp:TextBox ID="aciklamaTextBox" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td>Bağlantı</td><td><asp:TextBox ID="baglantiTextBox" runat="server" /></td></tr>
            <tr><td>Duyuru</td><td><asp:CheckBox ID="duyuruCheckBox" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="liveClassListHiddenField" runat="server" />
        <asp:Button ID="saveLiveClassButton" runat="server" Text="Kaydet" OnClick="saveLiveClassButton_Click" />
        <asp:Button ID="cancelLiveClassFormButton" runat="server" Text="İptal" OnClick="cancelLiveClassFormButton_Click" />
    </asp:View>
</asp:MultiView>
