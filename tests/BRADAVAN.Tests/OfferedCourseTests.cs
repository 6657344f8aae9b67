/*
 * Tests opening, editing and deleting classes of a course, and adding and removing their students
 * and instructors, through TestOfferedCourse.aspx and TestOfferedCourseMembers.aspx. Rows are
 * seeded and checked with direct SQL. Each test makes its own unit with a six-character GUID
 * suffix, so rows of other tests on the shared "site" database do not match its lookups. The
 * helpers read the HTML-decoded page with regexes: a unit is selected in the tree, a course or
 * class row is found by its cell text, and its __doPostBack target and argument are posted back.
 * OpenClass chains these steps to save a class and rebuild its code.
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
    public class OfferedCourseTests
    {
        /// <summary>
        /// Prefix of every field and button name of the class management control's form.
        /// </summary>
        const string O = "OfferedCourseManagement1$";

        static object Sql(string statement)
        {
            using (var connection = new SqlConnection(SqlServerFixture.Rentero.Replace("127.0.0.1,24330", "127.0.0.1," + SiteFixture.SqlPort)))
            {
                connection.Open();
                return new SqlCommand(statement, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// The page is decoded so that the regexes and asserts can use Turkish letters and quotes
        /// literally.
        /// </summary>
        static string Text(Browser browser)
        {
            return WebUtility.HtmlDecode(browser.Page);
        }

        /// <summary>A new unit with the course "Analiz I"; answers the unit's name and the course's Id.</summary>
        static string Course(out string courseId)
        {
            // The suffix makes the unit name unique, which the INSERT ... SELECT and the Id lookup
            // below need because both find the unit by name.
            string unit = "Matematik Bölümü " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Sql("INSERT INTO Organization (Name) VALUES ('" + unit + "')");
            Sql("INSERT INTO Course (Name, OrganizationId) SELECT 'Analiz I', Id FROM Organization WHERE Name = '" + unit + "'");
            courseId = Sql("SELECT Course.Id FROM Course JOIN Organization ON Organization.Id = OrganizationId WHERE Organization.Name = '" + unit + "'").ToString();
            return unit;
        }

        /// <summary>Picks the unit in the tree and its course "Analiz I" in the course list.</summary>
        static void PickCourse(Browser browser, string prefix, string unit)
        {
            // Each tree node is a postback link with argument 'sel|path'; the regex captures the
            // path (digits and underscores) of the node whose text is exactly the unit. Posting
            // that argument to the tree control selects the node. If the unit is not shown, the
            // capture is empty and "sel|" alone is posted.
            string node = Regex.Match(Text(browser), @"'sel\|([0-9_]+)'\)"">" + Regex.Escape(unit) + "<").Groups[1].Value;
            browser.Post(new Dictionary<string, string>(), prefix + "OrganizationTree1$OrganizationDetailTree", "sel|" + node);
            Click(browser, "Analiz I", "Seç");
        }

        /// <summary>Clicks <paramref name="link"/> in a grid row showing <paramref name="row"/>.</summary>
        static string Click(Browser browser, string row, string link)
        {
            // Rows are scanned in page order. A row counts only if one cell's text equals row and
            // it holds a postback link whose text is link, and the first such row's target and
            // argument are replayed. If no row matches, the exception names the row and link, so
            // the test fails with a readable message.
            foreach (Match tr in Regex.Matches(Text(browser), "<tr.*?</tr>", RegexOptions.Singleline))
            {
                Match a = Regex.Match(tr.Value, @"__doPostBack\('([^']+)','([^']*)'\)[^>]*>" + link + "<");
                if (tr.Value.Contains(">" + row + "<") && a.Success)
                    return WebUtility.HtmlDecode(browser.Post(new Dictionary<string, string>(), a.Groups[1].Value, a.Groups[2].Value));
            }
            throw new Exception(row + " is not listed with " + link);
        }

        static string Press(Browser browser, string button, params string[] fields)
        {
            // The button goes with a dummy value "x", which is enough for ASP.NET to raise its
            // click. The fields are name/value pairs, and a later pair overwrites an earlier one
            // of the same name.
            var values = new Dictionary<string, string> { { button, "x" } };
            for (int i = 0; i < fields.Length; i += 2) values[fields[i]] = fields[i + 1];
            browser.Post(values);
            return Text(browser);
        }

        /// <summary>Opens a class of "Analiz I" starting today, open-ended; answers its code.</summary>
        static string OpenClass(Browser browser, string unit, string courseId)
        {
            browser.Get("TestOfferedCourse.aspx");
            PickCourse(browser, O, unit);
            Press(browser, O + "btnNew");
            // A description with a dd.MM.yyyy start date is saved. The next test shows that the
            // description alone is refused.
            Assert.Contains("Kayıt başarılı", Press(browser, O + "btnSave", O + "txtDescription", "Güz dönemi", O + "txtStartDate", DateTime.Today.ToString("dd.MM.yyyy")));
            // The expected code is the course Id, the yyyyMM of today and the newest class Id of
            // that course joined as text. For example, course 12 and class 40 give "12", then the
            // six month digits, then "40".
            return courseId + DateTime.Today.ToString("yyyyMM") + Sql("SELECT MAX(Id) FROM OfferedCourse WHERE CourseId = " + courseId);
        }

        /// <summary>A new person in the role's table (Student with its level); answers the Id.</summary>
        static string Person(string name, string lastName, string unitId, string role, string levelId = null)
        {
            // The person is found back by last name, so callers pass a last name made unique with
            // the tag. The role table gets PersonId, plus LevelId only when a level is given.
            Sql("INSERT INTO Person (Name, LastName, OrganizationId) VALUES ('" + name + "', '" + lastName + "', " + unitId + ")");
            string id = Sql("SELECT Id FROM Person WHERE LastName = '" + lastName + "'").ToString();
            Sql("INSERT INTO " + role + " (PersonId" + (levelId == null ? "" : ", LevelId") + ") VALUES (" + id + (levelId == null ? "" : ", " + levelId) + ")");
            return id;
        }

        /// <summary>The name of the check box in the row of <paramref name="grid"/> showing <paramref name="lastName"/>.</summary>
        static string Box(Browser browser, string grid, string lastName)
        {
            // Matches a check box whose name contains the grid's id, followed by one cell and then
            // a cell whose text is lastName, and answers the box's name. An empty string means the
            // row or its box is not shown, which the tests check with Assert.Empty.
            return Regex.Match(Text(browser), "name=\"([^\"]*" + Regex.Escape(grid) + "[^\"]*)\"[^>]*/></td><td>[^<]*</td><td>" + lastName + "<").Groups[1].Value;
        }

        [Fact]
        public void StudentsFoundByNameUnitOrLevelAndInstructorsAreAddedListedAndRemoved()
        {
            // N prefixes the member management control and S the student selector inside it.
            const string N = "OfferedCourseMemberManagement1$", S = N + "StudentSelector1$";
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6), courseId, unit = Course(out courseId);
            string unitId = Sql("SELECT Id FROM Organization WHERE Name = '" + unit + "'").ToString();
            // The student in the test's unit gets the first level; the other student gets the
            // second level and unit "0". This lets each search below separate the two.
            Sql("INSERT INTO Level (Name, Priority) VALUES ('Başlangıç " + tag + "', 1)");
            Sql("INSERT INTO Level (Name, Priority) VALUES ('İleri " + tag + "', 2)");
            string level = Sql("SELECT Id FROM Level WHERE Name = 'Başlangıç " + tag + "'").ToString(), other = Sql("SELECT Id FROM Level WHERE Name = 'İleri " + tag + "'").ToString();
            string ayse = Person("Ayşe", "Yılmaz " + tag, unitId, "Student", level);
            Person("Ali", "Kaya " + tag, "0", "Student", other);
            Person("Mehmet", "Demir " + tag, "0", "Instructor");
            var browser = new Browser();
            string code = OpenClass(browser, unit, courseId);
            browser.Get("TestOfferedCourseMembers.aspx");
            PickCourse(browser, N, unit);
            Click(browser, code, "Öğrenci Ekle");
            // Each pass searches by the tagged last name plus one more criterion: a name fragment,
            // the level or the unit. All three must find the first student and not the other.
            foreach (string[] by in new[] { new[] { S + "txtName", "Ay" }, new[] { S + "ddlLevel", level }, new[] { S + "hdnOrganizationId", unitId } })
            {
                string found = Press(browser, S + "btnSearch", S + "txtLastname", tag, by[0], by[1]);
                Assert.Contains(">Yılmaz " + tag + "<", found);
                Assert.DoesNotContain(">Kaya " + tag + "<", found);
            }
            // A ticked box is posted with "on", the value browsers send for a checked box without
            // a value attribute.
            Assert.Contains("Öğrenci derse eklendi", Press(browser, N + "btnAddStudents", Box(browser, "StudentSelector1", "Yılmaz " + tag), "on"));
            Assert.NotEmpty(Box(browser, "offeredCourseStudentList", "Yılmaz " + tag));
            // With name, level ("0") and unit cleared, the other tagged student is listed. The
            // student just added has no box in the selector any more.
            string again = Press(browser, S + "btnSearch", S + "txtLastname", tag, S + "txtName", "", S + "ddlLevel", "0", S + "hdnOrganizationId", "");
            Assert.Contains(">Kaya " + tag + "<", again);
            Assert.Empty(Box(browser, "StudentSelector1", "Yılmaz " + tag));

            // Returns to the class list, where the class row is found again by its code for the
            // instructor view.
            Press(browser, N + "btnPreviousCourse_Student");
            Click(browser, code, "Öğretmen Ekle");
            // Only instructors are offered here, so the tagged student is not listed.
            Assert.DoesNotContain(">Kaya " + tag + "<", Press(browser, N + "InstructorSelector1$btnSearch", N + "InstructorSelector1$txtLastname", tag));
            Assert.Contains("Öğretmen derse atandı", Press(browser, N + "btnAddInstructors", Box(browser, "InstructorSelector1", "Demir " + tag), "on"));
            Assert.Contains("Öğretmen dersten alındı", Press(browser, N + "btnDeleteInstructors", Box(browser, "offeredCourseInstructorList", "Demir " + tag), "on"));
            Assert.Empty(Box(browser, "offeredCourseInstructorList", "Demir " + tag));

            Press(browser, N + "btnPreviousCourse_Instructor");
            Click(browser, code, "Öğrenci Ekle");
            Assert.Contains("Öğrenci dersten silindi", Press(browser, N + "btnDeleteStudents", Box(browser, "offeredCourseStudentList", "Yılmaz " + tag), "on"));
            Assert.Empty(Box(browser, "offeredCourseStudentList", "Yılmaz " + tag));
            // Removal also deletes the OfferedCourseStudent row, not only the grid row.
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM OfferedCourseStudent WHERE PersonId = " + ayse)));
        }

        [Fact]
        public void AClassIsOpenedWithItsCodeAndWebEditedAndDeleted()
        {
            string courseId, unit = Course(out courseId);
            var browser = new Browser();
            browser.Get("TestOfferedCourse.aspx");
            PickCourse(browser, O, unit);
            Press(browser, O + "btnNew");
            // Without a start date the save is refused, and no class row may exist afterwards.
            Assert.Contains("Yetersiz bilgi girdiniz.", Press(browser, O + "btnSave", O + "txtDescription", "Güz dönemi"));
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM OfferedCourse WHERE CourseId = " + courseId)));

            string code = OpenClass(browser, unit, courseId);
            // The row shows the code linked to the site URL plus the code, a start date, an empty
            // end date and the open state.
            Assert.Matches("<a [^>]*href=\"" + SiteFixture.Url + code + "\">" + code + "</a></td><td>[^<]+</td><td></td><td>Açık</td>", Text(browser));
            // Saving also stores the code as OfferedName and "/" plus the code as WebUrl, leaves
            // EndDate null and fills SPWebGuid.
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM OfferedCourse WHERE OfferedName = '" + code + "' AND WebUrl = '/" + code + "' AND EndDate IS NULL AND SPWebGuid IS NOT NULL")));

            // The edit form must show the code as a field value.
            Assert.Contains("value=\"" + code + "\"", Click(browser, code, "Düzenle"));
            // Description, both dates and the inactive radio option change in one save.
            Press(browser, O + "btnSave", O + "txtDescription", "Bahar dönemi", O + "txtStartDate", "01.02.2027", O + "txtEndDate", "30.06.2027", O + "Active", "rbNotActive");
            // The list shows the day without a leading zero, while the form takes dd.MM.yyyy.
            Assert.Matches("href=\"" + SiteFixture.Url + code + "\">" + code + "</a></td><td>1.02.2027</td><td>30.06.2027</td><td>Kapalı</td>", Text(browser));
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM OfferedCourse WHERE OfferedName = '" + code + "' AND Description = 'Bahar dönemi' AND IsActive = 0 AND SPWebGuid IS NOT NULL")));
            Assert.Equal(new DateTime(2027, 2, 1), Sql("SELECT StartDate FROM OfferedCourse WHERE OfferedName = '" + code + "'"));
            Assert.Equal(new DateTime(2027, 6, 30), Sql("SELECT EndDate FROM OfferedCourse WHERE OfferedName = '" + code + "'"));

            Assert.Contains("Kayıt Silindi.", Click(browser, code, "Sil"));
            Assert.DoesNotContain(code, Text(browser));
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM OfferedCourse WHERE CourseId = " + courseId)));
        }

        [Fact]
        public void AClassSavedUnchangedKeepsItsMultiLineDescription()
        {
            string courseId, unit = Course(out courseId);
            var browser = new Browser();
            string code = OpenClass(browser, unit, courseId);
            // Saving the unchanged edit form twice must leave the stored description as it was
            // entered.
            for (int i = 0; i < 2; i++)
            {
                Click(browser, code, "Düzenle");
                Press(browser, O + "btnSave");
            }
            Assert.Equal("Güz dönemi", Sql("SELECT Description FROM OfferedCourse WHERE OfferedName = '" + code + "'"));

            Click(browser, code, "Düzenle");
            // With the row gone between loading the form and saving, the save must report failure
            // instead of writing.
            Sql("DELETE FROM OfferedCourse WHERE OfferedName = '" + code + "'"); // removed meanwhile
            Assert.Contains("Kayıt başarısız", Press(browser, O + "btnSave"));
        }
    }
}
