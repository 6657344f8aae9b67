/*
 * Drives the announcement user controls through the host page, using a Browser that fills in and
 * posts back their forms, and checks publishing, editing, deleting, audience filtering and expiry.
 * Class data for the per-web tests is seeded partly with raw SQL and partly through the
 * offered-course control. Assertions run on HTML-decoded pages so they can use Turkish text as
 * written. The "site" collection puts these tests into one xUnit collection, so they do not run in
 * parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace BRADAVAN.Tests
{
    [Collection("site")]
    public class AnnouncementTests
    {
        const string Host = "_layouts/Host.aspx?control=WebUserControls/", M = "AnnouncementManagement1$", I = M + "AnnouncementInfo1$";
        /// <summary>
        /// Dates are formatted day.month.year for the expiry box; Yesterday makes an announcement
        /// already expired.
        /// </summary>
        static readonly string NextWeek = DateTime.Today.AddDays(7).ToString("dd.MM.yyyy"), Yesterday = DateTime.Today.AddDays(-1).ToString("dd.MM.yyyy");


        static string Save(Browser browser, string title, string body, string expiry, params string[] audience)
        {
            var values = new Dictionary<string, string> { { M + "buttonSave", "Kaydet" }, { I + "textBoxTitle", title }, { I + "textBoxBody", body }, { I + "textBoxExpiry", expiry } };
            // Boxes named in the audience get "on" and the others an empty value, so every save
            // states all three boxes.
            foreach (string box in new[] { "checkBoxDirector", "checkBoxInstructor", "checkBoxStudent" }) values[I + box] = Array.IndexOf(audience, box) >= 0 ? "on" : "";
            return WebUtility.HtmlDecode(browser.Post(values));
        }

        static string Publish(Browser browser, string title, string expiry, params string[] audience)
        {
            browser.Get("TestAnnouncement.aspx");
            // The "Yeni" button is posted first to open an empty form, so Save creates a new
            // announcement instead of changing the one being edited.
            browser.Post(new Dictionary<string, string> { { M + "buttonCreate", "Yeni" } });
            return Save(browser, title, title + " ayrıntıları", expiry, audience);
        }

        /// <summary>
        /// Finds the row with a cell whose whole text is the given value ("&gt;row&lt;"), takes the
        /// __doPostBack target whose control ID ends with the link name, and posts it with no
        /// fields; throws if no row matches.
        /// </summary>
        static string Click(Browser browser, string row, string link)
        {
            foreach (Match tr in Regex.Matches(WebUtility.HtmlDecode(browser.Page), "<tr.*?</tr>", RegexOptions.Singleline))
                if (tr.Value.Contains(">" + row + "<"))
                    return WebUtility.HtmlDecode(browser.Post(new Dictionary<string, string>(), Regex.Match(tr.Value, @"__doPostBack\('([^']+" + link + ")'").Groups[1].Value));
            throw new Exception(row + " is not listed");
        }

        static object Sql(string statement)
        {
            // The fixture's connection string is pointed at SiteFixture.SqlPort, so these
            // statements reach the same database the site uses.
            using (var connection = new SqlConnection(SqlServerFixture.Rentero.Replace("127.0.0.1,24330", "127.0.0.1," + SiteFixture.SqlPort)))
            {
                connection.Open();
                return new SqlCommand(statement, connection).ExecuteScalar();
            }
        }

        /// <summary>Two classes of a new course, the student ayilmaz in the first; answers their codes (their webs).</summary>
        static string[] Classes()
        {
            // A random suffix gives each call its own organization, so looking the course up by
            // organization name finds only the course made here.
            string unit = "Kimya Bölümü " + Guid.NewGuid().ToString("N").Substring(0, 6), person = " FROM Person WHERE UserName = 'ayilmaz' AND Deleted = 0 ORDER BY Name, LastName";
            Sql("INSERT INTO Organization (Name) VALUES ('" + unit + "')");
            Sql("INSERT INTO Course (Name, OrganizationId) SELECT 'Kimya', Id FROM Organization WHERE Name = '" + unit + "'");
            string courseId = Sql("SELECT Course.Id FROM Course JOIN Organization ON Organization.Id = OrganizationId WHERE Organization.Name = '" + unit + "'").ToString();
            // The student's Person and Student rows are added only when missing, so repeated runs
            // reuse them.
            if (Sql("SELECT TOP 1 Id" + person) == null) Sql("INSERT INTO Person (Name, LastName, UserName) VALUES ('Ayşe', 'Yılmaz', 'ayilmaz')");
            string student = Sql("SELECT TOP 1 Id" + person).ToString();
            if (Sql("SELECT TOP 1 PersonId FROM Student WHERE PersonId = " + student) == null) Sql("INSERT INTO Student (PersonId, LevelId) VALUES (" + student + ", 0)");
            const string O = "OfferedCourseManagement1$";
            var browser = new Browser();
            browser.Get("TestOfferedCourse.aspx");
            // Selects the organization's node in the tree by posting the "sel|…" argument found
            // next to the unit's link text.
            browser.Post(new Dictionary<string, string>(), O + "OrganizationTree1$OrganizationDetailTree", "sel|" + Regex.Match(WebUtility.HtmlDecode(browser.Page), @"'sel\|([0-9_]+)'\)"">" + unit + "<").Groups[1].Value);
            Match select = Regex.Match(WebUtility.HtmlDecode(browser.Page), @"__doPostBack\('([^']+)','([^']*)'\)[^>]*>Seç<");
            browser.Post(new Dictionary<string, string>(), select.Groups[1].Value, select.Groups[2].Value);
            var codes = new string[2];
            for (int i = 0; i < 2; i++)
            {
                browser.Post(new Dictionary<string, string> { { O + "btnNew", "x" } });
                browser.Post(new Dictionary<string, string> { { O + "btnSave", "x" }, { O + "txtDescription", "Güz" }, { O + "txtStartDate", DateTime.Today.ToString("dd.MM.yyyy") } });
                // MAX(Id) for this course is the offered course just saved.
                string id = Sql("SELECT MAX(Id) FROM OfferedCourse WHERE CourseId = " + courseId).ToString();
                // The code joins course id, year and month, and offered-course id; for course 7
                // and offered course 15 it is "7", then the yyyyMM text, then "15".
                codes[i] = courseId + DateTime.Today.ToString("yyyyMM") + id;
            }
            // Enrolls the student only in the first class, matched by that code in OfferedName.
            Sql("INSERT INTO OfferedCourseStudent (OfferedCourseId, PersonId) SELECT Id, " + student + " FROM OfferedCourse WHERE OfferedName = '" + codes[0] + "'");
            return codes;
        }

        /// <summary>Adds an announcement to the web through the viewer's "Yeni duyuru ekle" link (the list's new-item form).</summary>
        static void Announce(Browser browser, string web, string title)
        {
            string viewer = browser.Get(Host + "AnnouncementViewer.ascx&web=/" + web);
            // Follows the viewer's add link, then posts the fields of the list's new-item form.
            browser.Get(Regex.Match(viewer, "href=\"([^\"]*)\">Yeni duyuru ekle<").Groups[1].Value);
            browser.Post(new Dictionary<string, string> { { "Title", title }, { "Body", title + " ayrıntıları" }, { "Expires", NextWeek } });
        }

        [Fact]
        public void AdministrativeAnnouncementsArePublishedEditedAndDeleted()
        {
            var browser = Browser.SignedIn("yonetici");
            Assert.Contains(">Bahar şenliği<", Publish(browser, "Bahar şenliği", NextWeek, "checkBoxStudent"));
            string form = Click(browser, "Bahar şenliği", "lnkEditAnnouncement");
            Assert.Contains("Bahar şenliği ayrıntıları", form);
            Assert.Matches("name=\"" + Regex.Escape(I + "checkBoxStudent") + "\"[^>]*checked", form);
            Assert.DoesNotMatch("name=\"" + Regex.Escape(I + "checkBoxInstructor") + "\"[^>]*checked", form);
            // Leaving the title, the body or the expiry empty each gives the same "Başlık giriniz"
            // message instead of saving.
            foreach (var missing in new[] { new[] { "", "b", NextWeek }, new[] { "t", "", NextWeek }, new[] { "t", "b", "" } })
                Assert.Contains("Başlık giriniz", Save(browser, missing[0], missing[1], missing[2], "checkBoxStudent"));
            string list = Save(browser, "Bahar şenliği ertelendi", "Yeni tarih", NextWeek, "checkBoxStudent", "checkBoxInstructor");
            Assert.Contains(">Bahar şenliği ertelendi<", list);
            // None of the rejected saves with title "t" reached the list.
            Assert.DoesNotContain(">t<", list);
            Assert.DoesNotContain(">Bahar şenliği ertelendi<", Click(browser, "Bahar şenliği ertelendi", "lnkDeleteAnnouncement"));
            Assert.Contains(">Eski duyuru<", Publish(browser, "Eski duyuru", NextWeek, "checkBoxDirector"));
            Click(browser, "Eski duyuru", "lnkEditAnnouncement");
            // Saving with yesterday's expiry takes the announcement off the management list.
            Assert.DoesNotContain(">Eski duyuru<", Save(browser, "Eski duyuru", "x", Yesterday, "checkBoxDirector"));
        }

        [Fact]
        public void AStudentSeesTheAnnouncementsForStudentsUntilTheyExpire()
        {
            var director = Browser.SignedIn("yonetici");
            Publish(director, "Sınav takvimi", NextWeek, "checkBoxStudent");
            Publish(director, "Toplantı", NextWeek, "checkBoxInstructor");
            var student = Browser.SignedIn("ayilmaz");
            string viewer = WebUtility.HtmlDecode(student.Get(Host + "AnnouncementViewer.ascx"));
            Assert.Contains("<b>Sınav takvimi</b>", viewer);
            // The student's viewer shows only announcements whose audience includes students; the
            // instructor-only one appears for another seeded login on the next line.
            Assert.DoesNotContain("Toplantı", viewer);
            Assert.Contains("<b>Toplantı</b>", WebUtility.HtmlDecode(Browser.SignedIn("mdemir").Get(Host + "AnnouncementViewer.ascx")));
            Click(director, "Sınav takvimi", "lnkEditAnnouncement");
            Save(director, "Sınav takvimi", "x", Yesterday, "checkBoxStudent");
            Assert.DoesNotContain("Sınav takvimi", WebUtility.HtmlDecode(student.Get(Host + "AnnouncementViewer.ascx")));
        }

        [Fact]
        public void TheBriefListShowsAStudentTheAnnouncementsForStudentsOfTheWebAndOfTheirClassesOrTheNoAnnouncementText()
        {
            string[] webs = Classes();
            var director = Browser.SignedIn("yonetici");
            Publish(director, "Kayıt yenileme", NextWeek, "checkBoxStudent");
            Publish(director, "Kurul toplantısı", NextWeek, "checkBoxInstructor");
            Announce(director, webs[0], "Ödev teslimi");
            Announce(director, webs[1], "Kütüphane saatleri");
            var student = Browser.SignedIn("ayilmaz");
            string brief = WebUtility.HtmlDecode(student.Get(Host + "AnnouncementListBrief.ascx&web=/" + webs[1] + "&FromDate=" + DateTime.Today.ToString("yyyy-MM-dd")));
            // The second column tells where an announcement comes from: "İdari" for an
            // administrative one, "Web" for one of the web being viewed, "Derslerden" for one from
            // another class of the student.
            Assert.Contains("<td>Kayıt yenileme</td><td>İdari</td>", brief);
            Assert.Contains("<td>Kütüphane saatleri</td><td>Web</td>", brief);
            Assert.Contains("<td>Ödev teslimi</td><td>Derslerden</td>", brief);
            // An administrative announcement only for instructors stays out of a student's brief
            // list.
            Assert.DoesNotContain("Kurul toplantısı", brief);
            // With FromDate set to tomorrow the list has no rows and shows the no-announcement
            // text instead.
            brief = WebUtility.HtmlDecode(student.Get(Host + "AnnouncementListBrief.ascx&web=/" + webs[1] + "&FromDate=" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")));
            Assert.Contains(" den itibaren duyuru bulunmamaktadır.", brief);
            Assert.DoesNotContain("<td>", brief);
        }
    }
}
