using System;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// An item of a class web's calendar: a live class (with its link) or a member's request for one; ordered by its start
    /// </summary>
    public class LiveClassCalendarItem : IComparable<LiveClassCalendarItem>
    {
        public int id;
        public string title;
        public string description;
        public DateTime EventDate;
        public DateTime EndDate;
        public string LiveClassLink;
        public bool isLiveClass;
        public bool isRequest;
        public int creatorId;
        public Person Creator;

        public int CompareTo(LiveClassCalendarItem other)
        {
            return EventDate.CompareTo(other.EventDate);
        }
    }
}
