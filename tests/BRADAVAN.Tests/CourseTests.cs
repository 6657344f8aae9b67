/*
 * Drives the course and certificate pages through a Browser that sends ASP.NET WebForms postbacks,
 * then checks both the HTML it gets back and the rows in the database. Sql opens a new connection
 * for each statement on the site fixture's port, and Row seeds uniquely named records so each test
 * can find its own data among rows other tests leave behind. Pick selects a unit in the
 * organization tree by scraping its node key. Click finds a grid row by its text and replays the
 * link's __doPostBack target, and Press posts a button with field values. Tests call these helpers
 * in page order, because each postback works on the state the previous response left in the
 * browser.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace BRADAVAN.Tests
{
    /// <summary>
    /// Putting the class in the "site" xUnit collection means its tests do not run in parallel with
    /// other classes in that collection.
    /// </summary>
    [Collection("site")]
    public class CourseTests
    {
        /// <summary>
        /// These are name prefixes of the server controls. WebForms gives nested controls names
        /// such as CourseManagement1$btnSave, so each field and button key is built by joining a
        /// prefix and a control id.
        /// </summary>
        const string C = "CourseManagement1$", X = "CertificateManagement$", Tree = "OrganizationTree1$OrganizationDetailTree";
        const string Certificates = "_layouts/Host.aspx?control=WebUserControls/CertificateManagement.ascx";

        static object Sql(string statement)
        {
            // The stored connection string points at port 24330. Replacing it with the fixture's
            // port makes the test read the same database the running site writes.
            using (var connection = new SqlConnection(SqlServerFixture.Rentero.Replace("127.0.0.1,24330", "127.0.0.1," + SiteFixture.SqlPort)))
            {
                connection.Open();
                // ExecuteScalar answers the first column of the first row, or null when there is
                // no row. Inserts and deletes go through here as well, and their result is
                // ignored.
                return new SqlCommand(statement, connection).ExecuteScalar();
            }
        }

        /// <summary>Inserts a row named <paramref name="prefix"/> plus a unique tail; answers its name and Id.</summary>
        static string Row(string table, string prefix, out string id, string columns = "", string values = "")
        {
            // Six hex characters of a new Guid make the name unique, e.g. "Harf 3fa2c1", which is
            // what lets the next statement read the Id back by name.
            string name = prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Sql("INSERT INTO " + table + " (Name" + columns + ") VALUES ('" + name + "'" + values + ")");
            id = Sql("SELECT Id FROM " + table + " WHERE Name = '" + name + "'").ToString();
            return name;
        }

        static string Text(Browser browser)
        {
            // Pages arrive HTML-encoded. Decoding them lets the assertions compare plain Turkish
            // text such as ">Analiz<".
            return WebUtility.HtmlDecode(browser.Page);
        }

        static void Pick(Browser browser, string prefix, string unit)
        {
            // Tree nodes render as links whose postback argument is 'sel|' followed by a path of
            // digits and underscores. The regex takes that path from the link whose text is the
            // unit name. If no link matches, the group is empty and the post still goes out with a
            // bare "sel|".
            string node = Regex.Match(Text(browser), @"'sel\|([0-9_]+)'\)"">" + Regex.Escape(unit) + "<").Groups[1].Value;
            // Posting the tree's control name as the event target with that argument selects the
            // node on the server, as a click would.
            browser.Post(new Dictionary<string, string>(), prefix + Tree, "sel|" + node);
        }

        /// <summary>Clicks <paramref name="link"/> in a grid row showing <paramref name="row"/>.</summary>
        static string Click(Browser browser, string row, string link)
        {
            // Each table row is matched lazily up to its first </tr>. Singleline lets the dot span
            // line breaks inside a row.
            foreach (Match tr in Regex.Matches(Text(browser), "<tr.*?</tr>", RegexOptions.Singleline))
            {
                // Captures the __doPostBack target and argument of the link whose text is link.
                // The link text is inserted into the pattern without escaping.
                Match a = Regex.Match(tr.Value, @"__doPostBack\('([^']+)','([^']*)'\)[^>]*>" + link + "<");
                // The row text and the link must both be in the same row, and the first such row
                // wins.
                if (tr.Value.Contains(">" + row + "<") && a.Success)
                    return WebUtility.HtmlDecode(browser.Post(new Dictionary<string, string>(), a.Groups[1].Value, a.Groups[2].Value));
            }
            // If no row matches, the test fails with a message naming the row and the link.
            throw new Exception(row + " is not listed with " + link);
        }

        static string Press(Browser browser, string button, params string[] fields)
        {
            // Posting the button's name with any value tells WebForms which button was clicked.
            // The fields come as name/value pairs in turn.
            var values = new Dictionary<string, string> { { button, "x" } };
            // fields must have an even length. With an odd count, fields[i + 1] runs past the end
            // and throws.
            for (int i = 0; i < fields.Length; i += 2) values[fields[i]] = fields[i + 1];
            browser.Post(values);
            return Text(browser);
        }

        static string SaveCourse(Browser browser, string name, string schemaId, string levelId)
        {
            // The information box is always filled with the same text, which the edit step later
            // looks for.
            return Press(browser, C + "btnSave", C + "txtCourseName", name, C + "txtInformation", "Türev ve integral", C + "ddlGradeSchema", schemaId, C + "ddlLevel", levelId);
        }

        [Fact]
        public void CoursesOfAUnitAreCreatedEditedAndDeletedAndHoldTheirSchema()
        {
            string unitId, schemaId, levelId;
            string unit = Row("Organization", "Matematik Bölümü", out unitId);
            string schema = Row("GradeSchema", "Harf", out schemaId);
            // Level rows also need a Priority, so it is passed as extra column and value text,
            // each starting with its comma.
            Row("Level", "Başlangıç", out levelId, ", Priority", ", 1");
            var browser = new Browser();
            browser.Get("TestCourse.aspx");
            // Before any unit is picked, the New button renders as disabled.
            Assert.Contains("disabled", Regex.Match(browser.Page, "<input[^>]*btnNew[^>]*>").Value);
            Pick(browser, C, unit);
            Press(browser, C + "btnNew");
            // The new-course form shows the picked unit as a read-only field.
            Assert.Contains("value=\"" + unit + "\" readonly", Text(browser));
            Assert.Contains("Kayıt başarılı", SaveCourse(browser, "Analiz", schemaId, levelId));
            Assert.Contains(">Analiz<", Text(browser));

            Click(browser, "Analiz", "Düzenle");
            Assert.Contains("Türev ve integral", Text(browser));
            // Only the name is posted here. The schema, level and information keep the values the
            // edit form loaded.
            Assert.Contains("Kayıt başarılı", Press(browser, C + "btnSave", C + "txtCourseName", "Analiz I"));
            Assert.Contains(">Analiz I<", Text(browser));
            // After the rename, the database row must still hold the same unit, schema and level.
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM Course WHERE Name = 'Analiz I' AND OrganizationId = " + unitId + " AND GradeSchemaId = " + schemaId + " AND LevelId = " + levelId)));

            // A second browser is used for the grade schema page, so the course page state held by
            // the first browser is left as it was.
            var schemas = new Browser();
            schemas.Get("GradeSchemaTest.aspx");
            // Deleting the schema while a course still uses it is refused with the failure
            // message.
            Assert.Contains("İşleminiz Yapılamadı.", Click(schemas, schema, "Sil"));

            Assert.Contains("Kayıt Silindi.", Click(browser, "Analiz I", "Sil"));
            Assert.DoesNotContain(">Analiz I<", Text(browser));
            // Once the course is gone, the same schema can be deleted.
            Assert.Contains("Kayıt Silindi.", Click(schemas, schema, "Sil"));

            // Saves a new course and opens it for editing. Its row is then deleted straight from
            // the database, so the next save must fail while keeping the typed name in the form.
            Press(browser, C + "btnNew");
            SaveCourse(browser, "Cebir", schemaId, levelId);
            Click(browser, "Cebir", "Düzenle");
            Sql("DELETE FROM Course WHERE Name = 'Cebir' AND OrganizationId = " + unitId); // removed meanwhile
            Assert.Contains("Kayıt başarısız", Press(browser, C + "btnSave", C + "txtCourseName", "Cebir II"));
            Assert.Contains("value=\"Cebir II\"", Text(browser));
        }

        [Fact]
        public void ACourseWithoutNameSchemaOrLevelIsRefused()
        {
            string unitId, schemaId, levelId;
            string unit = Row("Organization", "Fizik", out unitId);
            Row("GradeSchema", "Harf", out schemaId);
            Row("Level", "Başlangıç", out levelId, ", Priority", ", 1");
            var browser = new Browser();
            browser.Get("TestCourse.aspx");
            Pick(browser, C, unit);
            Press(browser, C + "btnNew");
            // Each save leaves one required input empty or at 0. The refusal message must appear,
            // and that input must be highlighted LightYellow.
            Assert.Contains("Yetersiz bilgi girdiniz.", SaveCourse(browser, "", schemaId, levelId));
            Assert.Contains("LightYellow", Regex.Match(browser.Page, "<input[^>]*txtCourseName[^>]*>").Value);
            // A schema id of 0 is refused in the same way as an empty name.
            Assert.Contains("Yetersiz bilgi girdiniz.", SaveCourse(browser, "Mekanik", "0", levelId));
            Assert.Contains("LightYellow", Regex.Match(browser.Page, "<select[^>]*ddlGradeSchema[^>]*>").Value);
            Assert.Contains("Yetersiz bilgi girdiniz.", SaveCourse(browser, "Mekanik", schemaId, "0"));
            Assert.Contains("LightYellow", Regex.Match(browser.Page, "<select[^>]*ddlLevel[^>]*>").Value);
            // None of the three refused saves may have stored a course for the unit.
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM Course WHERE OrganizationId = " + unitId)));
        }

        [Fact]
        public void TestCourseListShowsTheCoursesOfThePickedUnit()
        {
            string unitId, otherId;
            string unit = Row("Organization", "Matematik Bölümü", out unitId);
            Row("Organization", "Tarih Bölümü", out otherId);
            // These courses are inserted directly. Lineer Cebir goes in before Analiz I, so the
            // order checked below cannot simply come from insertion order.
            Sql("INSERT INTO Course (Name, OrganizationId) VALUES ('Lineer Cebir', " + unitId + ")");
            Sql("INSERT INTO Course (Name, OrganizationId) VALUES ('Analiz I', " + unitId + ")");
            Sql("INSERT INTO Course (Name, OrganizationId) VALUES ('Osmanlı Tarihi', " + otherId + ")");
            var browser = new Browser();
            browser.Get("TestCourseList.aspx");
            // This page hosts the tree without a control prefix, so Pick is given an empty prefix.
            Pick(browser, "", unit);
            Assert.Matches(new Regex(">Analiz I<.*>Seç<.*>Lineer Cebir<", RegexOptions.Singleline), Text(browser));
            Assert.DoesNotContain("Osmanlı Tarihi", Text(browser));
        }

        /// <summary>
        /// Opens the certificate page in a new browser and saves a certificate with the given
        /// title. It returns the browser, left on the page the save produced.
        /// </summary>
        static Browser NewCertificate(string title)
        {
            var browser = new Browser();
            browser.Get(Certificates);
            Press(browser, X + "btnNew");
            Press(browser, X + "btnSave", X + "txtCertificateTitle", title, X + "txtCertificateText", "Matematik dersleri");
            return browser;
        }

        [Fact]
        public void CertificatesAreListedCreatedEditedAndDeleted()
        {
            string title = "Sertifika " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var browser = new Browser();
            browser.Get(Certificates);
            Press(browser, X + "btnNew");
            // A title alone is refused. The next save posts only the text, so the title from the
            // refused attempt is expected to still be in the form.
            Assert.Contains("Yetersiz bilgi girdiniz.", Press(browser, X + "btnSave", X + "txtCertificateTitle", title));
            Assert.Contains("Kayıt başarılı", Press(browser, X + "btnSave", X + "txtCertificateText", "Matematik dersleri"));
            Assert.Contains(">" + title + "<", Text(browser));

            Assert.Contains("Matematik dersleri</textarea>", Click(browser, title, "Düzenle"));
            Assert.Contains("Kayıt başarılı", Press(browser, X + "btnSave", X + "txtCertificateTitle", title + " II"));
            // A fresh browser confirms the renamed title is stored, not only shown in this
            // browser's page.
            Assert.Contains(">" + title + " II<", new Browser().Get(Certificates));

            Assert.Contains("Kayıt Silindi.", Click(browser, title + " II", "Sil"));
            // Both the old and the new title contain title, so this one check covers both being
            // gone.
            Assert.DoesNotContain(title, Text(browser));
        }

        [Fact]
        public void CoursesAreAddedToACertificateOnceAndRemoved()
        {
            string unitId, title = "Matematik Sertifikası " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string unit = Row("Organization", "Matematik Bölümü", out unitId);
            Sql("INSERT INTO Course (Name, OrganizationId) VALUES ('Analiz I', " + unitId + ")");
            Sql("INSERT INTO Course (Name, OrganizationId) VALUES ('Lineer Cebir', " + unitId + ")");
            var browser = NewCertificate(title);
            // The Dersler link opens the certificate's course picker. The unit tree there sits
            // under the certificate control's prefix.
            Click(browser, title, "Dersler");
            Pick(browser, X, unit);
            Assert.Contains("Kayıt başarılı", Click(browser, "Analiz I", "Ekle"));
            Assert.Contains("Kayıt başarılı", Click(browser, "Lineer Cebir", "Ekle"));
            // Adding the same course a second time is refused, so the link table must hold two
            // rows, not three.
            Assert.Contains("Ders sertifika için gereken derslerde kayıtlı bulunmaktadır.", Click(browser, "Analiz I", "Ekle"));
            // Counts the CertificateCourse rows that link courses to this certificate, found
            // through its unique title.
            string certificate = "SELECT COUNT(*) FROM CertificateCourse JOIN Certificate ON Certificate.Id = CertificateId WHERE Title = '" + title + "'";
            Assert.Equal(2, Convert.ToInt32(Sql(certificate)));

            Assert.Contains("Kayıt başarılı", Click(browser, "Analiz I", "Sil"));
            // In the certificate's own course list, each course has a link whose markup names
            // deleteCourseList. After the removal, only Lineer Cebir still has one.
            Assert.Matches(">Lineer Cebir</td><td><a [^>]*deleteCourseList", Text(browser));
            Assert.DoesNotMatch(">Analiz I</td><td><a [^>]*deleteCourseList", Text(browser));
            Assert.Equal(1, Convert.ToInt32(Sql(certificate)));
        }
    }
}
