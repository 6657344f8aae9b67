<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SurveyManagement.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.SurveyManagement" %>
<asp:MultiView ID="surveyMultiView" runat="server">
    <asp:View ID="surveyListView" runat="server">
        <asp:Label ID="lblSurveyListWarning" runat="server" Visible="false" />
        <asp:GridView ID="surveysGridView" runat="server" AutoGenerateColumns="false" OnRowCommand="surveysGridView_RowCommand">
            <Columns>
                <asp:BoundField DataField="TITLE" HeaderText="Anket Adı" />
                <asp:BoundField DataField="DESCRIPTION" HeaderText="Açıklama" />
                <asp:HyperLinkField DataNavigateUrlFields="URL" Text="Sonuçlar" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEditSurvey" runat="server" CommandName="editSurvey" CommandArgument='<%# Eval("ID") %>' Text="Düzenle" />
                        <asp:LinkButton ID="lnkDeleteSurvey" runat="server" CommandName="deleteSurvey" CommandArgument='<%# Eval("ID") %>' Text="Sil" OnClientClick="return confirm('Kayıt silinsin mi?');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:HiddenField ID="hdnSurveyList" runat="server" />
        <asp:Button ID="btnCreateNewSurvey" runat="server" Text="Yeni" OnClick="btnCreateNewSurvey_Click" />
    </asp:View>
    <asp:View ID="surveyFormView" runat="server">
        <asp:Label ID="lblSurveyFormWarning" runat="server" Visible="false" />
        <table>
            <tr><td><asp:Label ID="lblSurveyTitle" runat="server" /></td><td><asp:TextBox ID="txtSurveyTitle" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblSurveyDescription" runat="server" /></td><td><asp:TextBox ID="txtSurveyDescription" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:CheckBox ID="chkDirector" runat="server" /></td><td><asp:Label ID="lblDirector" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="chkInstructor" runat="server" /></td><td><asp:Label ID="lblInstructor" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="chkStudent" runat="server" /></td><td><asp:Label ID="lblStudent" runat="server" /></td></tr>
        </table>
        <asp:GridView ID="gvSurveyQuestion" runat="server" AutoGenerateColumns="false" OnRowCommand="gvSurveyQuestion_RowCommand">
            <Columns>
                <asp:BoundField DataField="TITLE" HeaderText="Soru" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEditSurveyQuestion" runat="server" CommandName="editSurveyQuestion" CommandArgument='<%# Eval("ID") %>' Text="Düzenle" />
                        <asp:LinkButton ID="lnkDeleteSurveyQuestion" runat="server" CommandName="deleteSurveyQuestion" CommandArgument='<%# Eval("ID") %>' Text="Sil" OnClientClick="return confirm('Kayıt silinsin mi?');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:HiddenField ID="hdnSurveyForm" runat="server" />
        <asp:Button ID="btnAddSurveyQuestion" runat="server" Text="Soru Ekle" OnClick="btnAddSurveyQuestion_Click" />
        <asp:Button ID="saveSurveyButton" runat="server" Text="Kaydet" OnClick="saveSurveyButton_Click" />
        <asp:Button ID="cancelSurveyFormButton" runat="server" Text="İptal" OnClick="cancelSurveyFormButton_Click" />
    </asp:View>
    <asp:View ID="surveyQuestionFormView" runat="server">
        <asp:Label ID="lblSurveyQuestionWarning" runat="server" Visible="false" />
        <table>
            <tr><td><asp:Label ID="lblSurveyQuestionName" runat="server" /></td><td><asp:TextBox ID="txtSurveyQuestionTitle" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblSurveyQuestionOptionName" runat="server" /></td><td><asp:TextBox ID="txtSurveyQuestionOptions" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Label ID="lblSurveyQuestionRequired" runat="server" /></td><td><asp:CheckBox ID="chkSurveyQuestionRequired" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="hdnSurveyQuestion" runat="server" />
        <asp:Button ID="btnSaveSurveyQuestion" runat="server" Text="Kaydet" OnClick="btnSaveSurveyQuestion_Click" />
        <asp:Button ID="btnCancelSurveyQuestion" runat="server" Text="İptal" OnClick="btnCancelSurveyQuestion_Click" />
    </asp:View>
</asp:MultiView>
