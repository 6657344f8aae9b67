using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// Live classes: items of a class web's calendar "Ders Takvimi" (Title, Description, EventDate, EndDate). A live class
    /// is flagged CanliDersMi and has its link in CanliDersBaglantisi, a member's request for one is flagged IstekMi; the
    /// person who created an item is in OlusturanId.
    /// </summary>
    public static partial class SharepointHelper
    {
        #region Live Class Calendar

        private const string LIVE_CLASS_CALENDAR = "Ders Takvimi";
        private const string LIVE_CLASS_LINK_FIELD = "CanliDersBaglantisi";
        private const string LIVE_CLASS_IS_LIVE_CLASS_FIELD = "CanliDersMi";
        private const string LIVE_CLASS_IS_REQUEST_FIELD = "IstekMi";
        private const string LIVE_CLASS_CREATOR_FIELD = "OlusturanId";

        /// <summary>The live classes of the web, by start, with an "ID" column.</summary>
        public static DataTable GetLiveClassItems(SPWeb web)
        {
            return GetLiveClassTable(web, delegate(LiveClassCalendarItem item) { return item.isLiveClass; });
        }

        /// <summary>The live class requests of the web, by start, with an "ID" column.</summary>
        public static DataTable GetLiveClassRequestItems(SPWeb web)
        {
            return GetLiveClassTable(web, delegate(LiveClassCalendarItem item) { return item.isRequest; });
        }

        /// <summary>The live class requests the person made in the web, by start, with an "ID" column.</summary>
        public static DataTable GetLiveClassRequestItems(SPWeb web, Person person)
        {
            return GetLiveClassTable(web, delegate(LiveClassCalendarItem item) { return item.isRequest && item.creatorId == person.Id; });
        }

        /// <summary>The live classes of the web not yet ended that start until the date, by start.</summary>
        public static List<LiveClassCalendarItem> GetNextLiveClasses(SPWeb web, DateTime endDate)
        {
            return GetLiveClassCalendarItems(web).FindAll(delegate(LiveClassCalendarItem item) { return item.isLiveClass && item.EndDate >= DateTime.Now && item.EventDate <= endDate; });
        }

        public static SPListItem GetLiveClassItemById(SPWeb web, int itemId)
        {
            return web.Lists[LIVE_CLASS_CALENDAR].GetItemById(itemId);
        }

        public static void AddItemToLiveClassCalendar(SPWeb web, LiveClassCalendarItem calendarItem)
        {
            SPListItem item = web.Lists[LIVE_CLASS_CALENDAR].Items.Add();
            item[LIVE_CLASS_CREATOR_FIELD] = calendarItem.creatorId;
            UpdateLiveClassItem(item, calendarItem);
        }

        public static void AddRequestItemToLiveClassCalendar(SPWeb web, LiveClassCalendarItem calendarItem)
        {
            AddItemToLiveClassCalendar(web, calendarItem);
        }

        /// <summary>Saves the item into the calendar item its id names; its creator stays.</summary>
        public static void EditItemFromLiveClassCalendar(SPWeb web, LiveClassCalendarItem calendarItem)
        {
            UpdateLiveClassItem(GetLiveClassItemById(web, calendarItem.id), calendarItem);
        }

        public static void RemoveItemFromLiveClassCalendar(SPWeb web, int itemId)
        {
            web.Lists[LIVE_CLASS_CALENDAR].Items.DeleteItemById(itemId);
        }

        private static void UpdateLiveClassItem(SPListItem item, LiveClassCalendarItem calendarItem)
        {
            item["Title"] = calendarItem.title;
            item["Description"] = calendarItem.description;
            item["EventDate"] = calendarItem.EventDate;
            item["EndDate"] = calendarItem.EndDate;
            item[LIVE_CLASS_LINK_FIELD] = calendarItem.LiveClassLink;
            item[LIVE_CLASS_IS_LIVE_CLASS_FIELD] = calendarItem.isLiveClass;
            item[LIVE_CLASS_IS_REQUEST_FIELD] = calendarItem.isRequest;
            item.Update();
        }

        private static List<LiveClassCalendarItem> GetLiveClassCalendarItems(SPWeb web)
        {
            List<LiveClassCalendarItem> items = new List<LiveClassCalendarItem>();
            foreach (SPListItem item in web.Lists[LIVE_CLASS_CALENDAR].Items)
            {
                items.Add(new LiveClassCalendarItem()
                {
                    id = item.ID,
                    title = item.Title,
                    description = (string)item["Description"],
                    EventDate = Convert.ToDateTime(item["EventDate"]),
                    EndDate = Convert.ToDateTime(item["EndDate"]),
                    LiveClassLink = (string)item[LIVE_CLASS_LINK_FIELD],
                    isLiveClass = Convert.ToBoolean(item[LIVE_CLASS_IS_LIVE_CLASS_FIELD]),
                    isRequest = Convert.ToBoolean(item[LIVE_CLASS_IS_REQUEST_FIELD]),
                    creatorId = Convert.ToInt32(item[LIVE_CLASS_CREATOR_FIELD])
                });
            }
            items.Sort();
            return items;
        }

        private static DataTable GetLiveClassTable(SPWeb web, Predicate<LiveClassCalendarItem> match)
        {
            DataTable table = new DataTable(LIVE_CLASS_CALENDAR);
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Title", typeof(string));
            table.Columns.Add("Description", typeof(string));
            table.Columns.Add("EventDate", typeof(DateTime));
            table.Columns.Add("EndDate", typeof(DateTime));
            table.Columns.Add(LIVE_CLASS_LINK_FIELD, typeof(string));
            foreach (LiveClassCalendarItem item in GetLiveClassCalendarItems(web).FindAll(match))
                table.Rows.Add(item.id, item.title, item.description, item.EventDate, item.EndDate, item.LiveClassLink);
            return table;
        }

        #endregion
    }
}
