/*
 * Checks a class web's information pages, its menus and the class lists shown to members. The lazy
 * fixture creates course "Fizik I" with two classes through the class-management page and marks
 * the second inactive. It enrols the student and the instructor in the first class only. Member
 * returns each person's id and full name so the tests can match names in markup. Tests open user
 * controls through the host page as anonymous, student, instructor or director browsers, and also
 * fetch pages of the class web directly.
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
    public class ClassPageTests
    {
        /// <summary>
        /// O is the name prefix of the class-management control's fields and buttons.
        /// </summary>
        const string Host = "_layouts/Host.aspx?control=WebUserControls/", O = "OfferedCourseManagement1$";

        /// <summary>The course "Fizik I" with an open class (student ayilmaz, instructor mdemir) and a closed one.</summary>
        class Classes { public string Open, Closed, Student, Instructor; }
        /// <summary>
        /// Built at most once, by whichever test reads Value first, then shared by all tests in the
        /// class.
        /// </summary>
        static readonly Lazy<Classes> Setup = new Lazy<Classes>(Create);

        /// <summary>
        /// Swaps the fixture's port for the site's SQL port and returns the first column of the
        /// first row, or null when there is none.
        /// </summary>
        static object Sql(string statement)
        {
            using (var connection = new SqlConnection(SqlServerFixture.Rentero.Replace("127.0.0.1,24330", "127.0.0.1," + SiteFixture.SqlPort)))
            {
                connection.Open();
                return new SqlCommand(statement, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// fields alternates names and values, and the reply is HTML-decoded for plain-text
        /// matching.
        /// </summary>
        static string Post(Browser browser, string target, string argument, params string[] fields)
        {
            var values = new Dictionary<string, string>();
            for (int i = 0; i < fields.Length; i += 2) values[fields[i]] = fields[i + 1];
            return WebUtility.HtmlDecode(browser.Post(values, target, argument));
        }

        /// <summary>The person signing in as <paramref name="user"/> (made with the role if there is none); answers "Id Name LastName".</summary>
        static string[] Member(string user, string name, string lastName, string role)
        {
            // ORDER BY keeps TOP 1 on the same row when several people share the user name.
            string where = " FROM Person WHERE UserName = '" + user + "' AND Deleted = 0 ORDER BY Name, LastName";
            if (Sql("SELECT TOP 1 Id" + where) == null)
                Sql("INSERT INTO Person (Name, LastName, UserName) VALUES ('" + name + "', '" + lastName + "', '" + user + "')");
            string id = Sql("SELECT TOP 1 Id" + where).ToString();
            // The role row is added only if missing. Student rows also need a LevelId of 0.
            if (Convert.ToInt32(Sql("SELECT COUNT(*) FROM " + role + " WHERE PersonId = " + id)) == 0) Sql("INSERT INTO " + role + " (PersonId" + (role == "Student" ? ", LevelId) VALUES (" + id + ", 0)" : ") VALUES (" + id + ")"));
            // The second element is "Name LastName", the form the information and presence lists
            // show.
            return new[] { id, Sql("SELECT TOP 1 Name + ' ' + LastName" + where).ToString() };
        }

        static Classes Create()
        {
            // The six-character GUID suffix makes the unit name unique, so the tree lookup below
            // finds only this run's unit.
            string unit = "Fizik Bölümü " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Sql("INSERT INTO Organization (Name) VALUES ('" + unit + "')");
            Sql("INSERT INTO Course (Name, OrganizationId) SELECT 'Fizik I', Id FROM Organization WHERE Name = '" + unit + "'");
            // The course id is found through its unit's unique name.
            string courseId = Sql("SELECT Course.Id FROM Course JOIN Organization ON Organization.Id = OrganizationId WHERE Organization.Name = '" + unit + "'").ToString();
            var browser = new Browser();
            browser.Get("TestOfferedCourse.aspx");
            // Selects the new unit in the organization tree by posting its "sel|..." node
            // argument.
            Post(browser, O + "OrganizationTree1$OrganizationDetailTree", "sel|" + Regex.Match(WebUtility.HtmlDecode(browser.Page), @"'sel\|([0-9_]+)'\)"">" + unit + "<").Groups[1].Value);
            Match select = Regex.Match(WebUtility.HtmlDecode(browser.Page), @"__doPostBack\('([^']+)','([^']*)'\)[^>]*>Seç<");
            Post(browser, select.Groups[1].Value, select.Groups[2].Value);
            var codes = new List<string>();
            // Two classes are created in turn. Each code is read right after its save, so MAX(Id)
            // returns that class's id and codes[0] is the first one made.
            for (int i = 0; i < 2; i++)
            {
                Post(browser, "", "", O + "btnNew", "x");
                Post(browser, "", "", O + "btnSave", "x", O + "txtDescription", "Güz", O + "txtStartDate", DateTime.Today.ToString("dd.MM.yyyy"));
                codes.Add(courseId + DateTime.Today.ToString("yyyyMM") + Sql("SELECT MAX(Id) FROM OfferedCourse WHERE CourseId = " + courseId));
            }
            var classes = new Classes { Open = codes[0], Closed = codes[1] };
            // Marks the second class inactive; the lists must show it as "Pasif".
            Sql("UPDATE OfferedCourse SET IsActive = 0 WHERE OfferedName = '" + classes.Closed + "'");
            string[] student = Member("ayilmaz", "Ayşe", "Yılmaz", "Student"), instructor = Member("mdemir", "Mehmet", "Demir", "Instructor");
            // Only the open class gets members, so the closed one has no student or instructor.
            Sql("INSERT INTO OfferedCourseStudent (OfferedCourseId, PersonId) SELECT Id, " + student[0] + " FROM OfferedCourse WHERE OfferedName = '" + classes.Open + "'");
            Sql("INSERT INTO OfferedCourseInstructor (OfferedCourseId, PersonId) SELECT Id, " + instructor[0] + " FROM OfferedCourse WHERE OfferedName = '" + classes.Open + "'");
            classes.Student = student[1];
            classes.Instructor = instructor[1];
            return classes;
        }


        static string Open(Browser browser, string control, string web = null)
        {
            return WebUtility.HtmlDecode(browser.Get(Host + control + ".ascx" + (web == null ? "" : "&web=/" + web)));
        }

        [Fact]
        public void InAClassWebItsInformationPresenceAndTheCourseClassesAreShown()
        {
            Classes classes = Setup.Value;
            var browser = new Browser();
            string information = Open(browser, "CourseInformation", classes.Open);
            // One student plus one instructor gives the participant count of 2.
            Assert.Contains("Katılımcı sayısı: 2", information);
            Assert.Matches("Öğrenci sayısı: 1</p>\\s*<ul>\\s*<li>" + classes.Student + "</li>", information);
            Assert.Matches("Öğretmen sayısı: 1</p>\\s*<ul>\\s*<li>" + classes.Instructor + "</li>", information);
            string presence = Open(browser, "OfferedCourseMemberPresence", classes.Open);
            Assert.Matches("Öğretmenler</p>\\s*<ul>\\s*<li>" + classes.Instructor + "</li>\\s*</ul>\\s*<p>Öğrenciler</p>\\s*<ul>\\s*<li>" + classes.Student + "</li>", presence);

            string list = Open(browser, "OfferedListForCourse", classes.Open);
            Assert.Matches("href=\"" + SiteFixture.Url + classes.Open + "\">" + classes.Open + "</a>\\s*</td><td>Aktif</td>", list);
            Assert.Matches("href=\"" + SiteFixture.Url + classes.Closed + "\">" + classes.Closed + "</a>\\s*</td><td>Pasif</td>", list);
            // Outside any class web, the course's class list does not include this class.
            Assert.DoesNotContain(classes.Open, Open(browser, "OfferedListForCourse"));
        }

        [Fact]
        public void TheMenusShowTheClassLinksInAClassWebInStudentModeForAStudentAndTheirPlainFormOutside()
        {
            string web = SiteFixture.Url + Setup.Value.Open;
            var student = Browser.SignedIn("ayilmaz");
            // The student's menu links the class pages but not live-class management. The
            // instructor's menu, checked next, does link it.
            string menu = Open(student, "CourseMenu", Setup.Value.Open);
            Assert.Contains("href=\"" + web + "/Sayfalar/DersBilgisi.aspx\">Ders Bilgisi<", menu);
            Assert.Contains("href=\"" + web + "/Sayfalar/CanliDersUyari.aspx\">Canlı Ders<", menu);
            Assert.DoesNotContain("CanliDersYonetimi", menu);
            Assert.Contains("href=\"" + web + "/Sayfalar/CanliDersYonetimi.aspx\">Canlı Ders Yönetimi<", Open(Browser.SignedIn("mdemir"), "CourseMenu", Setup.Value.Open));
            // Without a web, the menu falls back to its plain form, with the "RENTERO Nedir?" link
            // and no class pages.
            string plain = Open(student, "CourseMenu");
            Assert.Contains(">RENTERO Nedir?<", plain);
            Assert.DoesNotContain("Ders Bilgisi", plain);

            string main = Open(student, "CourseMainMenu", Setup.Value.Open);
            Assert.Matches("href=\"" + web + "\"[^>]*>Ders Sayfası<", main);
            Assert.Matches("href=\"" + web + "/Sayfalar/Odevler.aspx\"[^>]*>Ödevler<", main);
            plain = Open(student, "CourseMainMenu");
            Assert.DoesNotContain("Ders Sayfası", plain);
            Assert.Contains(">Kişisel Sayfam<", plain);
            // An anonymous browser gets no link to a personal site.
            Assert.DoesNotContain("Kişisel Sayfam", Open(new Browser(), "CourseMainMenu"));
        }

        [Fact]
        public void TheMenusPagesOfAClassWebHoldTheirControlsForThatWebAndTheOthersAreEmptyPages()
        {
            string web = Setup.Value.Open;
            var instructor = Browser.SignedIn("mdemir");
            Assert.Contains("Öğrenci sayısı: 1", WebUtility.HtmlDecode(instructor.Get(web + "/Sayfalar/DersBilgisi.aspx")));
            Assert.Contains("LiveClassManagement$createNewLiveClassButton", instructor.Get(web + "/Sayfalar/CanliDersYonetimi.aspx"));
            // The page is expected to hold a form with no content after its hidden fields.
            Assert.Matches("<form[^>]*>\\s*<div class=\"aspNetHidden\">", instructor.Get(web + "/Sayfalar/RenteroNedir.aspx"));
            // A page name the menus do not list returns 404.
            Assert.Equal(HttpStatusCode.NotFound, instructor.client.GetAsync(web + "/Sayfalar/Yok.aspx").Result.StatusCode);
        }

        [Fact]
        public void AStudentMakesTheirPersonalSiteFromTheMenuAndTheMenuLinksToItThen()
        {
            Classes classes = Setup.Value;
            var student = Browser.SignedIn("ayilmaz");
            // The personal-site link is read from the student's menu. Before a site exists, it
            // leads to a page offering "Kişisel sayfanı oluştur".
            string site = Regex.Match(student.Get(Host + "StudentHorizontalMenu.ascx"), "href=\"([^\"]*)\"[^>]*>Kişisel Sayfam<").Groups[1].Value;
            string create = Regex.Match(WebUtility.HtmlDecode(student.Get(site.TrimStart('/'))), "href=\"([^\"]*)\">Kişisel sayfanı oluştur<").Groups[1].Value;
            Assert.Equal(SiteFixture.Url + "_layouts/MySite.aspx", create);
            var response = student.client.GetAsync(create).Result;
            // Following the creation link must end, after redirects, at the student's personal
            // site, and the menu must then link there.
            Assert.Equal(SiteFixture.Url + "personal/ayilmaz", response.EnsureSuccessStatusCode().RequestMessage.RequestUri.ToString());
            Assert.Matches("href=\"" + SiteFixture.Url + "personal/ayilmaz\"[^>]*>Kişisel Sayfam<", student.Get(Host + "StudentHorizontalMenu.ascx"));
        }

        [Fact]
        public void StudentsAndInstructorsSeeTheirClassesLinkedToTheirWebsOrTheNoClassText()
        {
            Classes classes = Setup.Value;
            string link = "href=\"" + SiteFixture.Url + classes.Open + "\">Fizik I";
            var student = Browser.SignedIn("ayilmaz");
            // This list joins course and code with a bare hyphen, while the others use " - ".
            Assert.Contains(link + "-" + classes.Open + "<", Open(student, "MemberOfferedCourses"));
            Assert.Contains(link + " - " + classes.Open + "<", Open(student, "StudentOfferedCourses"));
            Assert.Matches("href=\"" + SiteFixture.Url + classes.Open + "\"[^>]*>Ders Sayfası<", WebUtility.HtmlDecode(student.Get(classes.Open)));
            var instructor = Browser.SignedIn("mdemir");
            foreach (string control in new[] { "InstructorOfferedCourses", "InstructorsOfferedCoursesList" })
            {
                string list = Open(instructor, control);
                // Both instructor lists show only the open class. The closed class was never given
                // an instructor.
                Assert.Contains(link + " - " + classes.Open + "<", list);
                Assert.DoesNotContain(classes.Closed, list);
            }
            // The instructor is not enrolled as a student, so the student list shows its
            // empty-state text.
            Assert.Contains("Öğrenci olarak bir sınıfa kayıtlı bulunmamaktasınız.", Open(instructor, "StudentOfferedCourses"));
            Assert.Contains("Kayıtlı olduğunuz ders bulunmamaktadır", Open(Browser.SignedIn("yonetici"), "MemberOfferedCourses"));
        }
    }
}
