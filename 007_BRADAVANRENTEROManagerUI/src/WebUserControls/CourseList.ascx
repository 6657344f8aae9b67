<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CourseList.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.CourseList" %>
<asp:GridView ID="gwCourses" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" OnSelectedIndexChanged="gwCourses_SelectedIndexChanged" OnRowCommand="gwCourses_RowCommand">
    <Columns>
        <asp:BoundField DataField="Name" HeaderText="Ders Adı" />
        <asp:CommandField ShowSelectButton="true" SelectText="Seç" />
        <asp:TemplateField Visible="false">
            <ItemTemplate><asp:LinkButton ID="lnkEditCourse" runat="server" CommandName="editCourse" CommandArgument='<%# Eval("Id") %>' Text="Düzenle" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField Visible="false">
            <ItemTemplate><asp:LinkButton ID="lnkDeleteCourse" runat="server" CommandName="deleteCourse" CommandArgument='<%# Eval("Id") %>' Text="Sil" OnClientClick="return confirm('Kayıt silinsin mi?');" /></ItemTemplate>
        </asp:TemplateField>
        <asp:CommandField ShowSelectButton="true" SelectText="Ekle" Visible="false" />
    </Columns>
</asp:GridView>
