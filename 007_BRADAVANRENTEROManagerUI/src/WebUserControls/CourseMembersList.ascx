<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CourseMembersList.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.CourseMembersList" %>
<asp:GridView ID="gwCourseMembers" runat="server" AutoGenerateColumns="false" DataKeyNames="Id">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate><asp:CheckBox ID="chkMembers" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="Name" HeaderText="Adı" />
        <asp:BoundField DataField="LastName" HeaderText="Soyadı" />
    </Columns>
</asp:GridView>
<asp:HiddenField ID="hdnOfferedCourseId" runat="server" />
