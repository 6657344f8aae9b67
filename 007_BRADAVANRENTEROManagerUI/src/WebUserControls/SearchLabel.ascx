<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SearchLabel.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.SearchLabel" %>
<asp:MultiView ID="levelMultiView" runat="server">
    <asp:View ID="levelListView" runat="server">
        <asp:Label ID="levelListWarningLabel" runat="server" Visible="false" />
        <asp:GridView ID="levelGridView" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="levelGridView_PageIndexChanging" OnRowCommand="levelGridView_RowCommand">
            <Columns>
                <asp:BoundField DataField="Name" HeaderText="Seviye" />
                <asp:BoundField DataField="Priority" HeaderText="Öncelik" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="editLevelLinkButton" runat="server" CommandName="editLevel" CommandArgument='<%# Eval("Id") %>' Text="Düzenle" />
                        <asp:LinkButton ID="deleteLevelLinkButton" runat="server" CommandName="deleteLevel" CommandArgument='<%# Eval("Id") %>' Text="Sil" OnClientClick="return confirm('Kayıt silinsin mi?');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:HiddenField ID="levelListHiddenField" runat="server" />
        <asp:Button ID="createNewLevelButton" runat="server" Text="Yeni Seviye" OnClick="createNewLevelButton_Click" />
    </asp:View>
    <asp:View ID="levelFormView" runat="server">
        <asp:Label ID="levelFormWarningLabel" runat="server" Visible="false" /><br />
        <asp:Label ID="levelNameLabel" runat="server" Text="Seviye Adı" AssociatedControlID="levelNameTextBox" />
        <asp:TextBox ID="levelNameTextBox" runat="server" /><br />
        <asp:Label ID="levelPriorityLabel" runat="server" Text="Öncelik" AssociatedControlID="levelPriorityTextBox" />
        <asp:TextBox ID="levelPriorityTextBox" runat="server" /><br />
        <asp:HiddenField ID="levelFormHiddenField" runat="server" Value="OK" />
        <asp:Button ID="saveLevelButton" runat="server" Text="Kaydet" OnClick="saveLevelButton_Click" />
        <asp:Button ID="cancelLevelFormButton" runat="server" Text="İptal" OnClick="cancelLevelFormButton_Click" />
    </asp:View>
</asp:MultiView>
