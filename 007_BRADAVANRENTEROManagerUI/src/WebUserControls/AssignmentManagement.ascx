<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AssignmentManagement.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.AssignmentManagement" %>
<%@ Register Src="~/WebUserControls/DataExporter.ascx" TagPrefix="uc" TagName="DataExporter" %>
<asp:MultiView ID="assignmentMultiView" runat="server">
    <asp:View ID="assignmentListView" runat="server">
        <asp:Label ID="assignmentListWarningLabel" runat="server" Visible="false" />
        <asp:GridView ID="assignmentGridView" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" OnRowCommand="assignmentGridView_RowCommand">
            <Columns>
                <asp:BoundField DataField="Title" HeaderText="Ödev" />
                <asp:BoundField DataField="DueDate" HeaderText="Son Teslim Tarihi" />
                <asp:BoundField DataField="PointsPossible" HeaderText="Max. Puan" />
                <asp:TemplateField HeaderText="Ağırlık">
                    <ItemTemplate><asp:TextBox ID="txtWeight" runat="server" Text='<%# GradeWeight(Eval("Id")) %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkSelectAssignment" runat="server" CommandName="selectAssignment" CommandArgument='<%# Eval("Id") %>' Text="Durum" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnSaveWeights" runat="server" Text="Ağırlıkları Kaydet" OnClick="btnSaveWeights_Click" />
        <asp:HiddenField ID="assignmentListHiddenField" runat="server" />
    </asp:View>
    <asp:View ID="assignmentStatusInstructorListView" runat="server">
        <asp:Label ID="assignmentStatusInstructorListWarningLabel" runat="server" Visible="false" />
        <asp:GridView ID="assignmentStatusInstructorGridView" runat="server" AutoGenerateColumns="true" />
        <uc:DataExporter ID="DataExporterInstructor" runat="server" />
        <asp:Button ID="previousStepAssignmentStatusInstructorGridViewButton" runat="server" Text="Geri" OnClick="previousStepAssignmentStatusInstructorGridViewButton_Click" />
    </asp:View>
    <asp:View ID="assignmentStatusStudentListView" runat="server">
        <asp:Label ID="assignmentStatusStudentListWarningLabel" runat="server" Visible="false" />
        <asp:GridView ID="assignmentStatusStudentGridView" runat="server" AutoGenerateColumns="true" />
        <uc:DataExporter ID="DataExporterStudent" runat="server" />
        <asp:Button ID="previousStepAssignmentStatusStudentGridViewButton" runat="server" Text="Geri" OnClick="previousStepAssignmentStatusStudentGridViewButton_Click" />
    </asp:View>
</asp:MultiView>
