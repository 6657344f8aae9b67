<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CertificateManagement.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.CertificateManagement" %>
<%@ Register Src="~/WebUserControls/OrganizationTree.ascx" TagPrefix="uc" TagName="OrganizationTree" %>
<%@ Register Src="~/WebUserControls/CourseList.ascx" TagPrefix="uc" TagName="CourseList" %>
<asp:MultiView ID="certificateMultiView" runat="server">
    <asp:View ID="certificateListView" runat="server">
        <asp:Label ID="lblCertificateListWarning" runat="server" Visible="false" />
        <asp:GridView ID="gwCertificates" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" OnSelectedIndexChanged="gwCertificates_SelectedIndexChanged" OnRowCommand="gwCertificates_RowCommand">
            <Columns>
                <asp:BoundField DataField="Title" HeaderText="Sertifika Adı" />
                <asp:CommandField ShowSelectButton="true" SelectText="Dersler" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEditCertificate" runat="server" CommandName="EditCertificate" CommandArgument='<%# Eval("Id") %>' Text="Düzenle" />
                        <asp:LinkButton ID="lnkDeleteCertificate" runat="server" CommandName="DeleteCertificate" CommandArgument='<%# Eval("Id") %>' Text="Sil" OnClientClick="return confirm('Kayıt silinsin mi?');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnNew" runat="server" OnClick="btnNew_Click" />
    </asp:View>
    <asp:View ID="certificateFormView" runat="server">
        <asp:Label ID="lblCertificateFormWarning" runat="server" Visible="false" />
        <table>
            <tr><td><asp:Label ID="lblCertificateTitle" runat="server" /></td><td><asp:TextBox ID="txtCertificateTitle" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblCertificateText" runat="server" /></td><td><asp:TextBox ID="txtCertificateText" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Kaydet" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancelEdit" runat="server" Text="İptal" OnClick="btnCancelEdit_Click" />
        <asp:HiddenField ID="hdnCertificateId" runat="server" />
    </asp:View>
    <asp:View ID="lastView" runat="server">
        <asp:Label ID="lblCourseListWarning" runat="server" Visible="false" />
        <uc:CourseList ID="deleteCourseList" runat="server" />
        <asp:HiddenField ID="hdnSelectedCourseId" runat="server" />
        <asp:Button ID="btnBackCertificate" runat="server" OnClick="btnBackCertificate_Click" />
        <asp:Button ID="btnEdit" runat="server" Text="Düzenle" OnClick="btnEdit_Click" />
        <uc:OrganizationTree ID="OrganizationTree1" runat="server" />
        <uc:CourseList ID="addCourseList" runat="server" />
        <asp:HiddenField ID="hdnCourseId" runat="server" />
    </asp:View>
</asp:MultiView>
