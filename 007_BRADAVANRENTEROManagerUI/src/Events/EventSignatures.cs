/*
 * Delegate types for the UI's events, each taking the sender and an argument object. Date and
 * announcement selection use the classes in EventInfo, the saved events use director, instructor
 * and student argument types, and NoAnnouncement passes plain EventArgs.
 */
using System;

namespace BRADAVAN.RENTERO.Manager.UI.Events
{
    public delegate void AnnouncementSelectedEventHandler(Object sender, AnnouncementEventArgs e);
    public delegate void DateSelectedEventHandler(Object sender, DateEventArgs e);
    public delegate void DirectorSavedEventHandler(Object sender, DirectorEventArgs e);
    public delegate void InstructorSavedEventHandler(Object sender, InstructorEventArgs e);
    public delegate void NoAnnouncementEventHandler(Object sender, EventArgs e);
    public delegate void StudentSavedEventHandler(Object sender, StudentEventArgs e);
}
