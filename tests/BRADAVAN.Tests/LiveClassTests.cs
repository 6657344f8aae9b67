/*
 * Tests the live class pages of class webs, signed in as a seeded student and a seeded instructor.
 * Create runs once through the Lazy Webs field. It seeds a unit, a course and the two people,
 * creates two offered courses through the offered-course page, links both people to each, and
 * answers the two class web codes. Open loads a hosted control, optionally for one class web and
 * up to a due date. AddLiveClass and Save fill either the instructor's management form or the
 * student's request form, which use different field names. The tests share the two class webs, so
 * each one tags its titles with a Guid fragment.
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
    public class LiveClassTests
    {
        const string Host = "_layouts/Host.aspx?control=WebUserControls/", M = "LiveClassManagement$", W = "LiveClassWarning$";
        /// <summary>
        /// Lazy runs Create on first use and keeps its codes for every later test in the class, so
        /// the seeding happens only once per test run.
        /// </summary>
        static readonly Lazy<string[]> Webs = new Lazy<string[]>(Create);

        static object Sql(string statement)
        {
            // Swaps the fixed port 24330 in the stored connection string for the running fixture's
            // port.
            using (var connection = new SqlConnection(SqlServerFixture.Rentero.Replace("127.0.0.1,24330", "127.0.0.1," + SiteFixture.SqlPort)))
            {
                connection.Open();
                return new SqlCommand(statement, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// Fills a dictionary from the field pairs, posts it with the given event target and
        /// argument, and answers the decoded page.
        /// </summary>
        static string Post(Browser browser, string target, string argument, params string[] fields)
        {
            var values = new Dictionary<string, string>();
            for (int i = 0; i < fields.Length; i += 2) values[fields[i]] = fields[i + 1];
            return WebUtility.HtmlDecode(browser.Post(values, target, argument));
        }

        static string Press(Browser browser, string button, params string[] fields)
        {
            // The button is appended as one more name/value pair after the fields, and the event
            // target and argument are left empty.
            return Post(browser, "", "", new List<string>(fields) { button, "x" }.ToArray());
        }

        /// <summary>Clicks <paramref name="link"/> in the grid row showing <paramref name="row"/>.</summary>
        static string Click(Browser browser, string row, string link)
        {
            foreach (Match tr in Regex.Matches(WebUtility.HtmlDecode(browser.Page), "<tr.*?</tr>", RegexOptions.Singleline))
            {
                // Captures the __doPostBack target and argument of the link whose text is link.
                // The row must contain both the row text and that link.
                Match a = Regex.Match(tr.Value, @"__doPostBack\('([^']+)','([^']*)'\)[^>]*>" + link + "<");
                if (tr.Value.Contains(">" + row + "<") && a.Success) return Post(browser, a.Groups[1].Value, a.Groups[2].Value);
            }
            throw new Exception(row + " is not listed with " + link);
        }


        static string Open(Browser browser, string control, string web = null, DateTime? dueDate = null)
        {
            // Builds a URL of the form Host.aspx?control=WebUserControls/<control>.ascx, adding
            // &web=/<web> and &DueDate=yyyy-MM-dd only when those values are given.
            return WebUtility.HtmlDecode(browser.Get(Host + control + ".ascx" + (web == null ? "" : "&web=/" + web) + (dueDate == null ? "" : "&DueDate=" + dueDate.Value.ToString("yyyy-MM-dd"))));
        }

        static string PersonId(string user, string name, string lastName, string role)
        {
            // Uses the lowest-Id person with that user name who is not deleted. A new person is
            // inserted only when none exists.
            string select = "SELECT TOP 1 Id FROM Person WHERE UserName = '" + user + "' AND Deleted = 0 ORDER BY Id";
            if (Sql(select) == null) Sql("INSERT INTO Person (Name, LastName, UserName) VALUES ('" + name + "', '" + lastName + "', '" + user + "')");
            string id = Sql(select).ToString();
            // Adds the role row only once. A Student row also needs a LevelId, which is given as
            // 0.
            if (Convert.ToInt32(Sql("SELECT COUNT(*) FROM " + role + " WHERE PersonId = " + id)) == 0) Sql("INSERT INTO " + role + " (PersonId" + (role == "Student" ? ", LevelId) VALUES (" + id + ", 0)" : ") VALUES (" + id + ")"));
            return id;
        }

        /// <summary>Two open classes of the course "Optik", each with the student ayilmaz and the instructor mdemir; answers their codes.</summary>
        static string[] Create()
        {
            string unit = "Optik Bölümü " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Sql("INSERT INTO Organization (Name) VALUES ('" + unit + "')");
            // Ties the course to the new unit by selecting the unit's Id through its unique name.
            Sql("INSERT INTO Course (Name, OrganizationId) SELECT 'Optik', Id FROM Organization WHERE Name = '" + unit + "'");
            string courseId = Sql("SELECT Course.Id FROM Course JOIN Organization ON Organization.Id = OrganizationId WHERE Organization.Name = '" + unit + "'").ToString();
            string student = PersonId("ayilmaz", "Ayşe", "Yılmaz", "Student"), instructor = PersonId("mdemir", "Mehmet", "Demir", "Instructor");
            var browser = new Browser();
            browser.Get("TestOfferedCourse.aspx");
            const string O = "OfferedCourseManagement1$";
            // Selects the unit in the organization tree by posting the node key scraped from the
            // tree link that shows the unit's name.
            Post(browser, O + "OrganizationTree1$OrganizationDetailTree", "sel|" + Regex.Match(WebUtility.HtmlDecode(browser.Page), @"'sel\|([0-9_]+)'\)"">" + unit + "<").Groups[1].Value);
            Click(browser, "Optik", "Seç");
            var codes = new string[2];
            for (int i = 0; i < 2; i++)
            {
                Press(browser, O + "btnNew");
                // Each save creates an offered course that starts today. Its Id is then read back
                // as the highest Id for the course.
                Press(browser, O + "btnSave", O + "txtDescription", "Güz", O + "txtStartDate", DateTime.Today.ToString("dd.MM.yyyy"));
                string id = Sql("SELECT MAX(Id) FROM OfferedCourse WHERE CourseId = " + courseId).ToString();
                // A code is the course id, then today's yyyyMM, then the offered course id, all
                // joined. For example, course 42 and offered course 7 give "42" + yyyyMM + "7".
                // Open later passes it as the web path.
                codes[i] = courseId + DateTime.Today.ToString("yyyyMM") + id;
                // The student and the instructor are linked to each offered course directly in the
                // database.
                Sql("INSERT INTO OfferedCourseStudent (OfferedCourseId, PersonId) VALUES (" + id + ", " + student + ")");
                Sql("INSERT INTO OfferedCourseInstructor (OfferedCourseId, PersonId) VALUES (" + id + ", " + instructor + ")");
            }
            return codes;
        }

        /// <summary>Fills the open live-class form (management form or request form) with a class of two hours starting at the time.</summary>
        static string Save(Browser browser, string title, DateTime start, string description = "Işığın kırılması", string link = null)
        {
            // The end is always two hours after the start and carries its own date, so a start at
            // 23:00 ends at 01:00 on the next day.
            DateTime end = start.AddHours(2);
            // Without a link, the student request form with the LiveClassWarning names is filled.
            // With a link, the management form is filled, which also has a link box.
            if (link == null)
                return Press(browser, W + "btnSaveLiveClass", W + "txtTitle", title, W + "txtStart", start.ToString("dd.MM.yyyy"), W + "ddlStartHour", start.ToString("HH"), W + "ddlStartMinute", start.ToString("mm"),
                    W + "txtDue", end.ToString("dd.MM.yyyy"), W + "ddlDueHour", end.ToString("HH"), W + "ddlDueMinute", end.ToString("mm"), W + "txtDescription", description);
            return Press(browser, M + "saveLiveClassButton", M + "baslikTextBox", title, M + "baslangicTextBox", start.ToString("dd.MM.yyyy"), M + "baslangicSaatDdl", start.ToString("HH"), M + "baslangicDakikaDdl", start.ToString("mm"),
                M + "bitisTextBox", end.ToString("dd.MM.yyyy"), M + "bitisSaatDdl", end.ToString("HH"), M + "bitisDakikaDdl", end.ToString("mm"), M + "aciklamaTextBox", description, M + "baglantiTextBox", link);
        }

        static string AddLiveClass(Browser instructor, string web, string title, DateTime start)
        {
            Open(instructor, "LiveClassManagement", web);
            Press(instructor, M + "createNewLiveClassButton");
            // The link is built from the title, which lets the tests check it in the edit form and
            // in the student's page.
            return Save(instructor, title, start, link: "http://canli.rentero.local/" + title);
        }

        [Fact]
        public void AnInstructorListsCreatesEditsAndDeletesTheLiveClassesOfAClassWeb()
        {
            var instructor = Browser.SignedIn("mdemir");
            string web = Webs.Value[0], title = "Mercekler " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string list = AddLiveClass(instructor, web, title, DateTime.Today.AddDays(3).AddHours(10).AddMinutes(30));
            Assert.Contains("Kayıt başarılı", list);
            // The list shows the title, then a cell containing the start time 10:30.
            Assert.Matches("<td>" + title + "</td><td>[^<]*10:30", list);

            string form = Click(instructor, title, "Düzenle");
            Assert.Contains("value=\"" + title + "\"", form);
            Assert.Contains("value=\"http://canli.rentero.local/" + title + "\"", form);
            // The minute drop-down in the edit form comes back with 30 selected.
            Assert.Matches("<option selected=\"selected\" value=\"30\">", form);
            Assert.Matches(">\\s*Işığın kırılması</textarea>", form);
            // Only the title is posted. The other fields keep the values the edit form loaded.
            list = Press(instructor, M + "saveLiveClassButton", M + "baslikTextBox", title + " II");
            Assert.Contains("<td>" + title + " II</td>", list);
            Assert.DoesNotContain("<td>" + title + "</td>", list);

            list = Click(instructor, title + " II", "Sil");
            Assert.Contains("Kayıt Silindi.", list);
            Assert.DoesNotContain(title, list);
        }

        [Fact]
        public void AStudentSeesTheLiveClassesOfTheNext180DaysAndMakesEditsAndDeletesTheirOwnRequests()
        {
            string web = Webs.Value[0], tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var instructor = Browser.SignedIn("mdemir");
            AddLiveClass(instructor, web, "Yakın " + tag, DateTime.Today.AddDays(2).AddHours(9));
            // A class 200 days away falls outside the 180-day window, so the student page must not
            // list it.
            AddLiveClass(instructor, web, "Uzak " + tag, DateTime.Today.AddDays(200).AddHours(9));

            var student = Browser.SignedIn("ayilmaz");
            string page = Open(student, "LiveClassWarning", web);
            Assert.Contains("Yakın " + tag + " (", page);
            Assert.Contains("href=\"http://canli.rentero.local/Yakın " + tag + "\"", page);
            Assert.DoesNotContain("Uzak " + tag, page);
            // Students get a button to request a live class.
            Assert.Contains("value=\"Canlı ders talep et\"", page);
            Press(student, W + "btnAddLiveClassRequest");
            // An empty description is refused as missing information.
            string form = Save(student, "Soru saati " + tag, DateTime.Today.AddDays(5).AddHours(14), description: "");
            Assert.Contains("Yetersiz bilgi girdiniz.", form);
            page = Save(student, "Soru saati " + tag, DateTime.Today.AddDays(5).AddHours(14));
            Assert.Contains("Kayıt Kaydedildi.", page);
            Assert.Contains("<td>Soru saati " + tag + "</td>", page);

            Assert.Contains("value=\"Soru saati " + tag + "\"", Click(student, "Soru saati " + tag, "Düzenle"));
            page = Press(student, W + "btnSaveLiveClass", W + "txtTitle", "Tekrar " + tag);
            Assert.Contains("Kayıt başarılı", page);
            Assert.Contains("<td>Tekrar " + tag + "</td>", page);
            // The instructor's view of the same web shows neither the student's request nor the
            // request button.
            string others = Open(instructor, "LiveClassWarning", web);
            Assert.DoesNotContain("Tekrar " + tag, others);
            Assert.DoesNotContain("btnAddLiveClassRequest", others);

            page = Click(student, "Tekrar " + tag, "Sil");
            Assert.Contains("Kayıt Silindi.", page);
            Assert.DoesNotContain("Tekrar " + tag, page);
        }

        [Fact]
        public void UpcomingLiveClassesAcrossOnesClassesUntilADateAreSortedByStartOrTheNoLiveClassTextIsShown()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var instructor = Browser.SignedIn("mdemir");
            AddLiveClass(instructor, Webs.Value[0], "Haftaya " + tag, DateTime.Today.AddDays(7).AddHours(11));
            AddLiveClass(instructor, Webs.Value[1], "Yarın " + tag, DateTime.Today.AddDays(1).AddHours(11));
            var student = Browser.SignedIn("ayilmaz");
            // Classes are sorted by start. Tomorrow's class, from the second web, must appear
            // before next week's class, from the first web.
            var sorted = new Regex("Yarın " + tag + " \\(.*Haftaya " + tag + " \\(", RegexOptions.Singleline);
            Assert.Matches(sorted, Open(student, "StudentsLiveClasses"));
            Assert.Matches(sorted, Open(instructor, "InstructorLiveClassListBrief"));
            // A due date three days ahead leaves out next week's class.
            string soon = Open(student, "StudentsLiveClasses", null, DateTime.Today.AddDays(3));
            Assert.Contains("Yarın " + tag, soon);
            Assert.DoesNotContain("Haftaya " + tag, soon);

            DateTime past = DateTime.Today.AddDays(-1);
            // The no-class text begins with the due date in dd.MM.yyyy, followed by two spaces.
            string none = past.ToString("dd.MM.yyyy") + "  e kadar canlı ders bulunmamaktadır.";
            Assert.Contains(none, Open(student, "StudentsLiveClasses", null, past));
            Assert.Contains(none, Open(instructor, "InstructorLiveClassListBrief", null, past));
        }
    }
}
