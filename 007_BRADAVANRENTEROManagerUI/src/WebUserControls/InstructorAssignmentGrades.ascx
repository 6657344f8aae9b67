<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="InstructorAssignmentGrades.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.InstructorAssignmentGrades" %>
<%@ Register Src="~/WebUserControls/AssignmentGrades.ascx" TagPrefix="uc" TagName="AssignmentGrades" %>
<asp:MultiView ID="mvInstructorAssignments" runat="server">
    <asp:View ID="vInstructorOfferedCourses" runat="server">
        <asp:Label ID="lblInstructorOfferedCourses" runat="server" Visible="false" />
        <asp:GridView ID="gvInstructorAssignments" runat="server" AutoGenerateColumns="false" OnRowCommand="gvInstructorAssignments_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="Sınıf">
                    <ItemTemplate><asp:HyperLink ID="lnkWeb" runat="server" NavigateUrl='<%# GetWebUrl(Eval("SPWebGuid").ToString()) %>' Text='<%# Eval("OfferedName") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Başlama Tarihi">
                    <ItemTemplate><%# ShowOnlyDate(Eval("StartDate")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkSelectOfferedCourse" runat="server" CommandName="selectOfferedCourse" CommandArgument='<%# Eval("SPWebGuid") %>' Text="Notlar" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </asp:View>
    <asp:View ID="vInstructorAssignments" runat="server">
        <uc:AssignmentGrades ID="AssignmentGrades1" runat="server" />
        <asp:HiddenField ID="hdnOfferedCourseGuid" runat="server" />
        <asp:Button ID="btnCancel" runat="server" Text="Geri" OnClick="btnCancel_Click" />
    </asp:View>
</asp:MultiView>
