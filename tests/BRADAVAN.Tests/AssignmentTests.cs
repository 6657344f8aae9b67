/*
 * Runs end-to-end checks of a class web's assignment pages. A lazily built fixture creates a unit,
 * a course and a class through the class-management page and enrols a student and an instructor in
 * the main database. It then writes two assignments with graded learners directly into the SLK
 * database, linked to the class web by its web GUID. Each test signs in, opens user controls
 * through the host page, posts back to them and asserts on the HTML-decoded markup. Some tests
 * also query the databases to confirm that a save landed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using BRADAVAN.AD.Manager;
using Xunit;

namespace BRADAVAN.Tests
{
    [Collection("site")]
    public class AssignmentTests
    {
        /// <summary>
        /// Host loads a user control by path. In the tests, A followed by "2" addresses the first
        /// assignment's row and A followed by "3" the second's.
        /// </summary>
        const string Host = "_layouts/Host.aspx?control=WebUserControls/", A = "AssignmentManagement$assignmentGridView$ctl0";

        /// <summary>A class web of "Kimya I" (student ayilmaz, instructor mdemir) with two assignments in SLK's tables: Ayşe graded 85 and 70, Veli 60 and Ece &amp; Ali 72,5 on the first.</summary>
        class Class { public string Code, First, Second; }
        /// <summary>
        /// Shared by every test. The class and its grades are built at most once, by whichever test
        /// reads Value first.
        /// </summary>
        static readonly Lazy<Class> Setup = new Lazy<Class>(Create);

        /// <summary>
        /// Passing "SLK" picks the SLK connection string and any other value picks the Rentero one;
        /// callers pass "". The fixture's port is swapped for the site's SQL port. nameValues
        /// alternates parameter names and values. The result is the first column of the first row,
        /// or null when no row comes back.
        /// </summary>
        static object Sql(string db, string statement, params object[] nameValues)
        {
            using (var c = new SqlConnection((db == "SLK" ? SqlServerFixture.Slk : SqlServerFixture.Rentero).Replace("127.0.0.1,24330", "127.0.0.1," + SiteFixture.SqlPort)))
            {
                c.Open();
                var cmd = new SqlCommand(statement, c);
                // Pairs are read two at a time, so an odd-length list throws on its last name.
                for (int i = 0; i < nameValues.Length; i += 2) cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// fields alternates posted names and values, and a repeated name keeps its last value. The
        /// reply is HTML-decoded so that assertions can use literal characters such as &amp; and
        /// Turkish letters.
        /// </summary>
        static string Post(Browser browser, string target, params string[] fields)
        {
            var values = new Dictionary<string, string>();
            for (int i = 0; i < fields.Length; i += 2) values[fields[i]] = fields[i + 1];
            return WebUtility.HtmlDecode(browser.Post(values, target));
        }

        /// <summary>
        /// Finds or creates the person with this user name, then gives them the role row if it is
        /// missing, so repeated runs reuse one person. Student rows also need a LevelId, set to 0.
        /// The return value is the person's Id.
        /// </summary>
        static string Member(string user, string name, string lastName, string role)
        {
            // ORDER BY makes TOP 1 pick the same row each time when several people share the user
            // name.
            string where = " FROM Person WHERE UserName = '" + user + "' AND Deleted = 0 ORDER BY Name, LastName";
            if (Sql("", "SELECT TOP 1 Id" + where) == null) Sql("", "INSERT INTO Person (Name, LastName, UserName) VALUES ('" + name + "', '" + lastName + "', '" + user + "')");
            string id = Sql("", "SELECT TOP 1 Id" + where).ToString();
            if (Convert.ToInt32(Sql("", "SELECT COUNT(*) FROM " + role + " WHERE PersonId = " + id)) == 0) Sql("", "INSERT INTO " + role + " (PersonId" + (role == "Student" ? ", LevelId) VALUES (" + id + ", 0)" : ") VALUES (" + id + ")"));
            return id;
        }

        static Class Create()
        {
            // Six hex characters of a new GUID make the unit name and the assignment titles unique
            // per run, so regexes and title filters only match this run's rows.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6), unit = "Kimya Bölümü " + tag;
            Sql("", "INSERT INTO Organization (Name) VALUES ('" + unit + "')");
            string courseId = Sql("", "INSERT INTO Course (Name, OrganizationId) SELECT 'Kimya I', Id FROM Organization WHERE Name = '" + unit + "'; SELECT @@IDENTITY").ToString();
            var browser = new Browser();
            string page = WebUtility.HtmlDecode(browser.Get("TestOfferedCourse.aspx")), O = "OfferedCourseManagement1$";
            // Finds the tree node whose text is the new unit and posts its "sel|..." argument to
            // the tree, which selects that unit.
            page = Post(browser, O + "OrganizationTree1$OrganizationDetailTree", "__EVENTARGUMENT", "sel|" + Regex.Match(page, @"'sel\|([0-9_]+)'\)"">" + unit + "<").Groups[1].Value);
            // The "Seç" link's postback target and argument select the course listed under the
            // chosen unit.
            Match select = Regex.Match(page, @"__doPostBack\('([^']+)','([^']*)'\)[^>]*>Seç<");
            Post(browser, select.Groups[1].Value, "__EVENTARGUMENT", select.Groups[2].Value);
            Post(browser, "", O + "btnNew", "x");
            // The new class is saved with a description and today's date in the dd.MM.yyyy form
            // the page expects.
            Post(browser, "", O + "btnSave", "x", O + "txtDescription", "Güz", O + "txtStartDate", DateTime.Today.ToString("dd.MM.yyyy"));
            // The class code is the course id, then the year and month, then the newest class id
            // of that course. For example, course 12 and class 345 give "12" + yyyyMM + "345".
            var c = new Class { Code = courseId + DateTime.Today.ToString("yyyyMM") + Sql("", "SELECT MAX(Id) FROM OfferedCourse WHERE CourseId = " + courseId), First = "Asitler " + tag, Second = "Periyodik Tablo " + tag };
            // The student's security id goes onto the Person row and also serves as the SLK
            // UserItem key, so the graded learner is the signed-in student.
            string sid = new ADManager().getSecurityIDOfUser("ayilmaz"), student = Member("ayilmaz", "Ayşe", "Yılmaz", "Student");
            Sql("", "UPDATE Person SET SecurityId = '" + sid + "' WHERE Id = " + student);
            Sql("", "INSERT INTO OfferedCourseStudent (OfferedCourseId, PersonId) SELECT Id, " + student + " FROM OfferedCourse WHERE OfferedName = '" + c.Code + "'");
            Sql("", "INSERT INTO OfferedCourseInstructor (OfferedCourseId, PersonId) SELECT Id, " + Member("mdemir", "Mehmet", "Demir", "Instructor") + " FROM OfferedCourse WHERE OfferedName = '" + c.Code + "'");

            object web = Sql("", "SELECT SPWebGuid FROM OfferedCourse WHERE OfferedName = '" + c.Code + "'"), ayse = Sql("SLK", "INSERT INTO UserItem ([Key], Name) VALUES (@K, 'Ayşe Yılmaz'); SELECT @@IDENTITY", "@K", sid);
            // The two extra learners get keys built from the tag, so each run inserts distinct
            // keys. The third name contains "&" so the exports' encoding can be checked.
            object veli = Sql("SLK", "INSERT INTO UserItem ([Key], Name) VALUES ('S-1-5-21-1-" + tag + "', 'Veli Can'); SELECT @@IDENTITY");
            object ece = Sql("SLK", "INSERT INTO UserItem ([Key], Name) VALUES ('S-1-5-21-2-" + tag + "', 'Ece & Ali Kaya'); SELECT @@IDENTITY");
            // Each tuple holds a title, due days ahead, the student's points and whether extra
            // learners are added. The first assignment is due in 3 days with 85 points plus extra
            // learners; the second is due in 20 days with 70 points and none.
            foreach (var a in new[] { Tuple.Create(c.First, 3, 85, veli), Tuple.Create(c.Second, 20, 70, (object)null) })
            {
                // Each assignment started yesterday, is out of 100 points and is linked to the
                // class web through @W.
                object id = Sql("SLK", "INSERT INTO AssignmentItem (SPWebGuid, Title, Description, DateCreated, StartDate, DueDate, PointsPossible, AutoReturn, ShowAnswersToLearners, CreatedBy) " +
                    "VALUES (@W, @T, 'Ödev', @N, @N, @D, 100, 0, 1, " + veli + "); SELECT @@IDENTITY", "@W", web, "@T", a.Item1, "@N", DateTime.Now.AddDays(-1), "@D", DateTime.Now.AddDays(a.Item2));
                // The student's final learner row carries the points and the comment "İyi", and an
                // attempt row repeats the same total.
                object learner = Sql("SLK", "INSERT INTO LearnerAssignmentItem (AssignmentId, LearnerId, IsFinal, NonELearningStatus, FinalPoints, InstructorComments) VALUES (" + id + ", " + ayse + ", 1, 2, " + a.Item3 + ", 'İyi'); SELECT @@IDENTITY");
                Sql("SLK", "INSERT INTO AttemptItem (LearnerAssignmentId, CompletionStatus, AttemptStatus, SuccessStatus, TotalPoints) VALUES (" + learner + ", 1, 2, 1, " + a.Item3 + ")");
                // Only the first assignment gets the two extra learners, at 60 and 72.5 points.
                // The grids later show the latter as "72,5".
                if (a.Item4 != null) Sql("SLK", "INSERT INTO LearnerAssignmentItem (AssignmentId, LearnerId, IsFinal, NonELearningStatus, FinalPoints, InstructorComments) VALUES (" + id + ", " + veli + ", 1, 2, 60, ''), (" + id + ", " + ece + ", 1, 2, 72.5, '')");
            }
            return c;
        }


        /// <summary>
        /// With web, the control renders in that class web. Without it, the control renders at the
        /// site root.
        /// </summary>
        static string Open(Browser browser, string control, string web = null)
        {
            return WebUtility.HtmlDecode(browser.Get(Host + control + ".ascx" + (web == null ? "" : "&web=/" + web)));
        }

        /// <summary>Picks the class from the instructor's list of InstructorAssignmentGrades.</summary>
        static string Pick(Browser browser, string code)
        {
            // Singleline lets .*? cross lines from the class code's link to the first __doPostBack
            // target after it. That target is posted with no fields.
            return Post(browser, Regex.Match(Open(browser, "InstructorAssignmentGrades"), ">" + code + @"</a>.*?__doPostBack\('([^']+)'", RegexOptions.Singleline).Groups[1].Value);
        }

        /// <summary>The weight shown in the assignment's row of AssignmentManagement, "" if none.</summary>
        static string Weight(string page, string title)
        {
            // Group 2 is empty when the weight box has no value attribute, so an unsaved weight
            // yields "".
            return Regex.Match(page, title + @"</td>.*?<input type=""text""( value=""([^""]*)"")? name=""[^""]*txtWeight", RegexOptions.Singleline).Groups[2].Value;
        }

        [Fact]
        public void InstructorListsTheClassAssignmentsSeesEveryLearnersStatusAndSavesWeightsFrom0To100()
        {
            Class c = Setup.Value;
            var browser = Browser.SignedIn("mdemir");
            // Newlines are removed so that .* can span from the first title's row to the second's.
            // This also checks their order.
            Assert.Matches(">" + c.First + "</td>.*>" + c.Second + "</td>", Open(browser, "AssignmentManagement", c.Code).Replace("\n", ""));
            string status = Post(browser, A + "2$lnkSelectAssignment");
            Assert.Matches("<td>Ayşe Yılmaz</td>.*<td>85</td>", status);
            Assert.Contains("<td>Veli Can</td>", status);

            Open(browser, "AssignmentManagement", c.Code);
            // 40 is in range but 150 is not. The reply must mark the 150 box with a light-yellow
            // background.
            Assert.Matches("value=\"150\"[^>]*background-color:LightYellow", Post(browser, "", A + "2$txtWeight", "40", A + "3$txtWeight", "150", "AssignmentManagement$btnSaveWeights", "x"));
            // After the rejected save, the second assignment still has no stored weight.
            Assert.Equal("", Weight(Open(browser, "AssignmentManagement", c.Code), c.Second));
            Post(browser, "", A + "3$txtWeight", "60", "AssignmentManagement$btnSaveWeights", "x");
            // A second save follows. The reload must still show 40 and 60.
            Post(browser, "", "AssignmentManagement$btnSaveWeights", "x");
            string again = Open(browser, "AssignmentManagement", c.Code);
            Assert.Equal("40 60", Weight(again, c.First) + " " + Weight(again, c.Second));
            // The weights table lives in the Rentero database and is joined across to SLK. Exactly
            // two rows means repeated saves did not duplicate them.
            Assert.Equal(2, Convert.ToInt32(Sql("SLK", "SELECT COUNT(*) FROM RENTERO.dbo.AssignmentGradeWeights w JOIN AssignmentItem a ON a.Id = w.AssignmentItemId WHERE a.Title IN (@F, @S)", "@F", c.First, "@S", c.Second)));
        }

        [Fact]
        public void StudentSeesTheirOwnStatusTheirUpcomingAssignmentsAndTheirGradeBook()
        {
            Class c = Setup.Value;
            var browser = Browser.SignedIn("ayilmaz");
            Assert.Contains(c.Second, Open(browser, "AssignmentManagement", c.Code));
            string status = Post(browser, A + "2$lnkSelectAssignment");
            Assert.Matches("<td>Ayşe Yılmaz</td>.*<td>85</td>", status);
            // The student's status view lists only their own row.
            Assert.DoesNotContain("Veli Can", status);

            // The window ends 7 days ahead. The first assignment, due in 3 days, must appear; the
            // second, due in 20 days, must not.
            string upcoming = WebUtility.HtmlDecode(browser.Get(Host + "AssignmentListBrief.ascx&DueDate=" + DateTime.Today.AddDays(7).ToString("yyyy-MM-dd")));
            Assert.Matches(c.First + "</td><td>[^<]+</td><td><a href=\"" + SiteFixture.Url + c.Code + "\">Kimya I</a>", upcoming);
            Assert.DoesNotContain(c.Second, upcoming);
            Assert.Contains(SiteFixture.Url + c.Code + "/Sayfalar/Odevler.aspx\">Ödevlerim<", Open(browser, "ShowMyAssignments", c.Code));

            Assert.Contains(c.Second, Open(browser, "MemberActivitiesOverview")); // no period chosen yet: as far ahead as the live classes

            string book = Open(browser, "StudentGradeBook").Replace("\n", "");
            // The grade book line groups by course name and class code, then gives points, points
            // possible and the instructor's comment for each assignment.
            Assert.Matches("Kimya I » " + c.Code + "</span>.*" + c.First + "</td><td>[^<]*</td><td>85</td><td>100</td><td>İyi</td>.*" + c.Second + "</td><td>[^<]*</td><td>70</td>", book);
        }

        [Fact]
        public void TheGradeGridShowsLearnersByAssignmentTitlesInTheClassWebAndForAClassPickedFromTheInstructorsList()
        {
            Class c = Setup.Value;
            var browser = Browser.SignedIn("mdemir");
            // Column headers follow the assignment titles in creation order after the name column.
            string header = "<th scope=\"col\">Adı Soyadı</th><th scope=\"col\">" + c.First + "</th><th scope=\"col\">" + c.Second + "</th>";
            // The same grid is checked in two places: inside the class web, and after picking the
            // class from the instructor's list.
            foreach (string grid in new[] { Open(browser, "OfferedCourseAssignmentGrades", c.Code), Pick(browser, c.Code) })
            {
                Assert.Contains(header, grid);
                Assert.Contains("<td>Ayşe Yılmaz</td><td>85</td><td>70</td>", grid);
                Assert.Contains("<td>Veli Can</td><td>60</td>", grid);
            }
            // A student opening the same grid sees the assignments but not other learners' rows.
            string student = Open(Browser.SignedIn("ayilmaz"), "OfferedCourseAssignmentGrades", c.Code);
            Assert.Contains(c.First, student);
            Assert.DoesNotContain("Veli Can", student);
        }

        [Fact]
        public void ExportDownloadsTheGridsRowsAsExcelCsvAndXml()
        {
            Class c = Setup.Value;
            var browser = Browser.SignedIn("mdemir");
            const string E = "InstructorAssignmentGrades$AssignmentGrades1$DataExporter1$";
            // Each entry holds the export format name, the expected file extension, the student's
            // row and the row of the learner whose name holds "&".
            foreach (var format in new[] { new[] { "Excel", "xls", "<td>Ayşe Yılmaz</td><td>85</td><td>70</td>", "<td>Ece &amp; Ali Kaya</td><td>72,5</td>" },
                new[] { "CSV", "csv", ",Ayşe Yılmaz,85,70\r\n", ",Ece & Ali Kaya,\"72,5\",\r\n" }, new[] { "XML", "xml", "<Name>Ayşe Yılmaz</Name>", "<Name>Ece &amp; Ali Kaya</Name>" } })
            {
                // The class is picked again in each round, so every export posts from a freshly
                // loaded grid page.
                Pick(browser, c.Code);
                // Posting the export button with the chosen format returns the file body, which
                // must name a file with the right extension.
                string file = Post(browser, "", E + "ddlExportFormats", format[0], E + "btnExport", "x");
                Assert.EndsWith("." + format[1], browser.Headers.ContentDisposition.FileName);
                Assert.Contains(format[2], file);
                Assert.Contains("Veli Can", file);
                Assert.Contains(format[3], browser.Page); // markup encoded in the table, separators quoted in the CSV
            }
        }
    }
}
