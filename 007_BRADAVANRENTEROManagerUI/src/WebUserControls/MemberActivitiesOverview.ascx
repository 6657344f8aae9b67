<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MemberActivitiesOverview.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.MemberActivitiesOverview" %>
<%@ Register Src="~/WebUserControls/DateFilter.ascx" TagPrefix="uc" TagName="DateFilter" %>
<%@ Register Src="~/WebUserControls/AnnouncementListBrief.ascx" TagPrefix="uc" TagName="AnnouncementListBrief" %>
<%@ Register Src="~/WebUserControls/AssignmentListBrief.ascx" TagPrefix="uc" TagName="AssignmentListBrief" %>
<%@ Register Src="~/WebUserControls/StudentsLiveClasses.ascx" TagPrefix="uc" TagName="StudentsLiveClasses" %>
<p>Duyurular</p>
<uc:DateFilter ID="dateFilterAnnouncement" runat="server" IsPast="true" />
<uc:AnnouncementListBrief ID="AnnouncementListBrief1" runat="server" />
<p>Ödevler</p>
<uc:DateFilter ID="dateFilterAssignments" runat="server" />
<uc:AssignmentListBrief ID="AssignmentListBrief1" runat="server" />
<p>Canlı Dersler</p>
<uc:DateFilter ID="dateFilterLiveClass" runat="server" />
<uc:StudentsLiveClasses ID="LiveClassListBrief1" runat="server" />
