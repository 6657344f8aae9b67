<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="GradeSchemaTest.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.GradeSchemaTest" %>
<asp:MultiView ID="gradeSchemaMultiView" runat="server">
    <asp:View ID="gradeSchemaListView" runat="server">
        <asp:Label ID="gradeSchemaListWarningLabel" runat="server" Visible="false" />
        <asp:GridView ID="gradeSchemaGridView" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="gradeSchemaGridView_PageIndexChanging" OnRowCommand="gradeSchemaGridView_RowCommand">
            <Columns>
                <asp:BoundField DataField="Name" HeaderText="Not Sistemi" />
                <asp:BoundField DataField="PassingGrade" HeaderText="Geçme Notu" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="editGradeSchemaLinkButton" runat="server" CommandName="editGradeSchema" CommandArgument='<%# Eval("Id") %>' Text="Düzenle" />
                        <asp:LinkButton ID="deleteGradeSchemaLinkButton" runat="server" CommandName="deleteGradeSchema" CommandArgument='<%# Eval("Id") %>' Text="Sil" OnClientClick="return confirm('Kayıt silinsin mi?');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:HiddenField ID="gradeSchemaListHiddenField" runat="server" />
        <asp:Button ID="createNewGradeSchemaButton" runat="server" Text="Yeni Not Sistemi" OnClick="createNewGradeSchemaButton_Click" />
    </asp:View>
    <asp:View ID="gradeSchemaPointListView" runat="server">
        <asp:Label ID="gradeSchemaWarningLabel" runat="server" Visible="false" /><br />
        <asp:Label ID="gradeSchemaNameLabel" runat="server" Text="Not Sistemi Adı" AssociatedControlID="gradeSchemaNameTextBox" />
        <asp:TextBox ID="gradeSchemaNameTextBox" runat="server" /><br />
        <asp:Label ID="lblPassingGrade" runat="server" Text="Geçme Notu" AssociatedControlID="txtPassingGrade" />
        <asp:TextBox ID="txtPassingGrade" runat="server" /><br />
        <asp:HiddenField ID="gradeSchemaHiddenField" runat="server" Value="OK" />
        <asp:Label ID="gradeSchemaPointListWarningLabel" runat="server" Visible="false" />
        <asp:GridView ID="gradeSchemaPointGridView" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="gradeSchemaPointGridView_PageIndexChanging" OnRowCommand="gradeSchemaPointGridView_RowCommand">
            <Columns>
                <asp:BoundField DataField="Value" HeaderText="Not" />
                <asp:BoundField DataField="StartPoint" HeaderText="Başlangıç" />
                <asp:BoundField DataField="EndPoint" HeaderText="Bitiş" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="editGradeSchemaPointLinkButton" runat="server" CommandName="editGradeSchemaPoint" CommandArgument='<%# Eval("Id") %>' Text="Düzenle" />
                        <asp:LinkButton ID="deleteGradeSchemaPointLinkButton" runat="server" CommandName="deleteGradeSchemaPoint" CommandArgument='<%# Eval("Id") %>' Text="Sil" OnClientClick="return confirm('Kayıt silinsin mi?');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:HiddenField ID="gradeSchemaPointListHiddenField" runat="server" />
        <asp:Button ID="previousStepGradeSchemaPointButton" runat="server" Text="Geri" OnClick="previousStepGradeSchemaPointButton_Click" />
        <asp:Button ID="saveGradeSchemaButton" runat="server" Text="Kaydet" OnClick="saveGradeSchemaButton_Click" />
        <asp:Button ID="createNewGradeSchemaPointButton" runat="server" Text="Yeni Not" OnClick="createNewGradeSchemaPointButton_Click" />
    </asp:View>
    <asp:View ID="gradeSchemaPointFormView" runat="server">
        <asp:Label ID="gradeSchemaPointWarningLabel" runat="server" Visible="false" /><br />
        <asp:Label ID="gradeSchemaPointValueLabel" runat="server" Text="Not" AssociatedControlID="gradeSchemaPointValueTextBox" />
        <asp:TextBox ID="gradeSchemaPointValueTextBox" runat="server" /><br />
        <asp:Label ID="gradeSchemaPointStartPointLabel" runat="server" Text="Başlangıç" AssociatedControlID="gradeSchemaPointStartPointTextBox" />
        <asp:TextBox ID="gradeSchemaPointStartPointTextBox" runat="server" /><br />
        <asp:Label ID="gradeSchemaPointEndPointLabel" runat="server" Text="Bitiş" AssociatedControlID="gradeSchemaPointEndPointTextBox" />
        <asp:TextBox ID="gradeSchemaPointEndPointTextBox" runat="server" /><br />
        <asp:TextBox ID="gradeSchemaPointHiddenTextBox" runat="server" style="display:none" />
        <asp:HiddenField ID="gradeSchemaPointHiddenField" runat="server" Value="OK" />
        <asp:Button ID="saveGradeSchemaPointButton" runat="server" Text="Kaydet" OnClick="saveGradeSchemaPointButton_Click" />
        <asp:Button ID="cancelGradeSchemaPointFormButton" runat="server" Text="İptal" OnClick="cancelGradeSchemaPointFormButton_Click" />
    </asp:View>
</asp:MultiView>
