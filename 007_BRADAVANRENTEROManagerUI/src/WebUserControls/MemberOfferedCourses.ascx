<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MemberOfferedCourses.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.MemberOfferedCourses" %>
<asp:Label ID="lblMemberOfferedCourses" runat="server" Visible="false" />
<asp:GridView ID="gwCourses" runat="server" AutoGenerateColumns="false" ShowHeader="false">
    <Columns>
        <asp:HyperLinkField DataTextField="OfferedCourseName" DataNavigateUrlFields="OfferedCourseUrl" />
    </Columns>
</asp:GridView>
