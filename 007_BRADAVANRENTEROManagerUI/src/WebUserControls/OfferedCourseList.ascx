<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OfferedCourseList.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.OfferedCourseList" %>
<asp:HiddenField ID="hdnOfferedCourseRowCount" runat="server" />
<asp:GridView ID="gwCourses" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" OnRowCommand="gwCourses_RowCommand" OnSelectedIndexChanged="gwCourses_SelectedIndexChanged">
    <Columns>
        <asp:TemplateField HeaderText="Sınıf Kodu">
            <ItemTemplate><asp:HyperLink ID="lnkWeb" runat="server" NavigateUrl='<%# GetWebUrl(Eval("SPWebGuid").ToString()) %>' Text='<%# Eval("OfferedName") %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Başlama Tarihi">
            <ItemTemplate><%# CheckNull(Eval("StartDate")) %></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Bitiş Tarihi">
            <ItemTemplate><%# CheckNull(Eval("EndDate")) %></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Durum">
            <ItemTemplate><%# ConvertToActiveValue(Eval("IsActive").ToString()) %></ItemTemplate>
        </asp:TemplateField>
        <asp:CommandField ShowSelectButton="true" SelectText="Seç" />
        <asp:TemplateField Visible="false">
            <ItemTemplate><asp:LinkButton ID="lnkAddInstructor" runat="server" CommandName="addInstructor" CommandArgument='<%# Eval("Id") %>' Text="Öğretmen Ekle" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField Visible="false">
            <ItemTemplate><asp:LinkButton ID="lnkAddStudent" runat="server" CommandName="addStudent" CommandArgument='<%# Eval("Id") %>' Text="Öğrenci Ekle" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField Visible="false">
            <ItemTemplate><asp:LinkButton ID="lnkEditOfferedCourse" runat="server" CommandName="editOfferedCourse" CommandArgument='<%# Eval("Id") %>' Text="Düzenle" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField Visible="false">
            <ItemTemplate><asp:LinkButton ID="lnkDeleteOfferedCourse" runat="server" CommandName="deleteOfferedCourse" CommandArgument='<%# Eval("Id") %>' Text="Sil" OnClientClick="return confirm('Dikkat!!! Açılan bu dersi ve bu derse ait bütün bilgileri silmek istediginizden emin misiniz?');" /></ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
