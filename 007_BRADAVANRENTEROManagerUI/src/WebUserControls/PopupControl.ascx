<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PopupControl.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.PopupControl" %>
<a href="#" onclick="var f = document.getElementById('<%= ClientID %>_frame'); f.src = '<%= ResolveUrl("~/SearchOrganization.aspx") %>'; f.style.display = 'block'; return false;">Birim Seç</a>
<iframe id="<%= ClientID %>_frame" style="display:none"></iframe>
