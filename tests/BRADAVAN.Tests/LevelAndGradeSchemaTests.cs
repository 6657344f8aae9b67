/*
 * Tests the level and grade schema pages by sending WebForms postbacks through a Browser and
 * reading the database directly. Sql builds its connection from the configured connection string
 * with the site fixture's port swapped in. Click, Post and Unique find grid rows, post buttons
 * with field pairs, and make collision-free names. NewSchema and SavePoint wrap the schema form
 * and the grade point form. Each test walks the page steps in the order the controls expect: open
 * a form, save, open for edit, save again, delete. Two tests change shared data on purpose: one
 * sends concurrent page loads, and one renames a table and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace BRADAVAN.Tests
{
    [Collection("site")]
    public class LevelAndGradeSchemaTests
    {
        const string L = "SearchLevel1$", G = "GradeSchemaManagement1$";

        /// <summary>Runs a statement on the site's RENTERO database.</summary>
        static object Sql(string statement)
        {
            // Only the port number in the configured string is replaced, so 24330 becomes the
            // fixture's SqlPort.
            using (var connection = new SqlConnection(ConfigurationManager.ConnectionStrings["RENTERO"].ConnectionString.Replace("24330", SiteFixture.SqlPort.ToString())))
            {
                connection.Open();
                return new SqlCommand(statement, connection).ExecuteScalar();
            }
        }

        static string Unique(string prefix)
        {
            // Eight hex characters of a new Guid keep names from colliding with rows from other
            // tests or earlier runs.
            return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        static string Text(Browser browser)
        {
            return WebUtility.HtmlDecode(browser.Page);
        }

        /// <summary>Clicks the link <paramref name="link"/> in the grid row that shows <paramref name="row"/>.</summary>
        static string Click(Browser browser, string row, string link)
        {
            // The first row that contains the row text is used, whether or not the link's pattern
            // matches inside it.
            foreach (Match tr in Regex.Matches(Text(browser), "<tr.*?</tr>", RegexOptions.Singleline))
                if (tr.Value.Contains(">" + row + "<"))
                    return browser.Post(new Dictionary<string, string>(), Regex.Match(tr.Value, @"__doPostBack\('([^']+)'[^>]*>" + link + "<").Groups[1].Value);
            throw new Exception(row + " is not listed");
        }

        static string Post(Browser browser, string button, params string[] fields)
        {
            var values = new Dictionary<string, string> { { button, "x" } };
            for (int i = 0; i < fields.Length; i += 2) values[fields[i]] = fields[i + 1];
            browser.Post(values);
            return Text(browser);
        }

        [Fact]
        public void LevelsArePagedCreatedEditedAndDeleted()
        {
            string prefix = Unique("Sayfa");
            // Priorities from -1000 to -990 put these eleven rows ahead of the others. The checks
            // expect ten rows per page, so names ending 00 to 09 are on page one and the name
            // ending 10 is on page two.
            for (int i = 0; i < 11; i++) Sql("INSERT INTO Level (Name, Priority) VALUES ('" + prefix + i.ToString("00") + "', " + (i - 1000) + ")");
            var browser = new Browser();
            browser.Get("SearchLevel.aspx");
            Assert.Contains(prefix + "09", Text(browser));
            Assert.DoesNotContain(prefix + "10", Text(browser));
            // Page$2 is the GridView paging argument for page two, posted with the grid as the
            // event target.
            browser.Post(new Dictionary<string, string>(), L + "levelGridView", "Page$2");
            Assert.Contains(prefix + "10", Text(browser));
            // The paging rows are removed so they do not fill the grid for the steps that follow.
            Sql("DELETE FROM Level WHERE Name LIKE '" + prefix + "%'");

            string name = Unique("Başlangıç");
            browser.Get("SearchLevel.aspx");
            Post(browser, L + "createNewLevelButton");
            Assert.Contains("Kayıt Kaydedildi.", Post(browser, L + "saveLevelButton", L + "levelNameTextBox", name, L + "levelPriorityTextBox", "1"));
            // The grid shows the name and the priority in adjacent cells.
            Assert.Contains(">" + name + "</td><td>1<", Text(browser));

            Click(browser, name, "Düzenle");
            Assert.Contains("value=\"" + name + "\"", Text(browser));
            // Only the priority is posted. The name stays as the edit form loaded it.
            Assert.Contains("Kayıt Güncellendi.", Post(browser, L + "saveLevelButton", L + "levelPriorityTextBox", "2"));
            Assert.Contains(">" + name + "</td><td>2<", Text(browser));

            Click(browser, name, "Sil");
            Assert.Contains("Kayıt Silindi.", Text(browser));
            Assert.DoesNotContain(name, Text(browser));
        }

        [Fact]
        public void ALevelWithoutNameOrWholePriorityIsRefused()
        {
            string name = Unique("Eksik");
            var browser = new Browser();
            browser.Get("SearchLevel.aspx");
            Post(browser, L + "createNewLevelButton");
            Assert.Contains("Yetersiz bilgi girdiniz.", Post(browser, L + "saveLevelButton", L + "levelNameTextBox", "", L + "levelPriorityTextBox", "1"));
            // "1,5" has a decimal comma. It is refused with the whole-number message rather than
            // the missing-field message.
            Assert.Contains("Öncelik alanına bir tamsayı değeri giriniz.", Post(browser, L + "saveLevelButton", L + "levelNameTextBox", name, L + "levelPriorityTextBox", "1,5"));
            // Neither refused save may have stored a level with the name.
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM Level WHERE Name = '" + name + "'")));
        }

        /// <summary>
        /// Opens a new browser on the grade schema page and saves a schema with the given name and
        /// passing grade. It returns the browser, left on whatever the save produced.
        /// </summary>
        static Browser NewSchema(string name, string passingGrade)
        {
            var browser = new Browser();
            browser.Get("GradeSchemaTest.aspx");
            Post(browser, G + "createNewGradeSchemaButton");
            Post(browser, G + "saveGradeSchemaButton", G + "gradeSchemaNameTextBox", name, G + "txtPassingGrade", passingGrade);
            return browser;
        }

        static string SavePoint(Browser browser, string value, string start, string end)
        {
            return Post(browser, G + "saveGradeSchemaPointButton", G + "gradeSchemaPointValueTextBox", value, G + "gradeSchemaPointStartPointTextBox", start, G + "gradeSchemaPointEndPointTextBox", end);
        }

        [Fact]
        public void GradeSchemasAreCreatedEditedAndDeleted()
        {
            string name = Unique("Harf");
            // An empty passing grade and a non-numeric one are each refused before the valid
            // schema is saved.
            foreach (string grade in new[] { "", "elli" })
                Assert.Contains("Yetersiz bilgi girdiniz.", Text(NewSchema(name, grade)));
            var browser = NewSchema(name, "50");
            Assert.Contains("Not sistemi kaydedildi", Text(browser));
            Assert.Contains(">" + name + "</td><td>50<", Text(browser));

            Click(browser, name, "Düzenle");
            // The grade is typed with a decimal comma. It must be shown back as 72,5 and stored as
            // the number 72.5.
            Assert.Contains("Not sistemi kaydedildi", Post(browser, G + "saveGradeSchemaButton", G + "txtPassingGrade", "72,5"));
            Assert.Contains(">" + name + "</td><td>72,5<", Text(browser));
            Assert.Equal(72.5, Convert.ToDouble(Sql("SELECT PassingGrade FROM GradeSchema WHERE Name = '" + name + "'")));

            Click(browser, name, "Sil");
            Assert.Contains("Kayıt Silindi.", Text(browser));
            Assert.DoesNotContain(name, Text(browser));
        }

        [Fact]
        public void GradePointsAreAddedEditedDeletedAndGoWithTheirSchema()
        {
            string name = Unique("Harf");
            var browser = NewSchema(name, "50");
            Click(browser, name, "Düzenle");
            // Points are managed inside the schema's edit view. New opens the point form, and
            // SavePoint posts the value, start and end.
            Post(browser, G + "createNewGradeSchemaPointButton");
            Assert.Contains("Not sistemi için yeni bir kayıt eklendi", SavePoint(browser, "AA", "90", "100"));
            Post(browser, G + "createNewGradeSchemaPointButton");
            // A non-integer start is refused. The next SavePoint posts again without pressing New,
            // so the point form is expected to stay open after the refusal.
            Assert.Contains("Başlangıç ve bitiş değerlerine bir tamsayı giriniz", SavePoint(browser, "BB", "seksen", "89"));
            SavePoint(browser, "BB", "80", "89");
            Assert.Contains(">BB</td><td>80</td><td>89<", Text(browser));

            Click(browser, "BB", "Düzenle");
            SavePoint(browser, "BA", "85", "89");
            Assert.Contains(">BA</td><td>85</td><td>89<", Text(browser));
            Click(browser, "AA", "Sil");
            Assert.Contains("Kayıt Silindi.", Text(browser));
            Assert.DoesNotContain(">AA<", Text(browser));

            // Goes back from the point view to the schema list, where the schema's delete link is.
            Post(browser, G + "previousStepGradeSchemaPointButton");
            string id = Sql("SELECT Id FROM GradeSchema WHERE Name = '" + name + "'").ToString();
            Click(browser, name, "Sil");
            Assert.Contains("Kayıt Silindi.", Text(browser));
            // Deleting the schema must remove its remaining point (BA) from GradeSchemaPoint.
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM GradeSchemaPoint WHERE GradeSchemaId = " + id)));
        }

        [Fact]
        public void ASchemaUsedByACourseKeepsItsPointsAndStays()
        {
            string name = Unique("Kullanılan");
            var browser = NewSchema(name, "50");
            // A bare course row pointing at the schema is enough to mark the schema as in use.
            Sql("INSERT INTO Course (GradeSchemaId) SELECT Id FROM GradeSchema WHERE Name = '" + name + "'");
            Click(browser, name, "Düzenle");
            Post(browser, G + "createNewGradeSchemaPointButton");
            // Adding a point to a schema in use is refused with the in-use message.
            Assert.Contains("Şema, bir veya birden çok ders için kullanıldığından değiştirilememektedir.", SavePoint(browser, "AA", "90", "100"));

            // Cancelling the point form and then going back returns to the schema list.
            Post(browser, G + "cancelGradeSchemaPointFormButton");
            Post(browser, G + "previousStepGradeSchemaPointButton");
            Click(browser, name, "Sil");
            // The delete fails and the schema stays listed.
            Assert.Contains("İşleminiz Yapılamadı.", Text(browser));
            Assert.Contains(">" + name + "<", Text(browser));
        }

        [Fact]
        public void ClientsLoadingDataPagesAtOnceAllGetThem()
        {
            Sql("INSERT INTO Level (Name, Priority) VALUES ('" + Unique("Eşzamanlı") + "', 100)");
            Sql("INSERT INTO GradeSchema (Name, PassingGrade) VALUES ('" + Unique("Eşzamanlı") + "', 50)");
            // Sixteen page loads start at once. Even indices load the level page and odd indices
            // load the grade schema page.
            var loads = new Task<string>[16];
            for (int i = 0; i < loads.Length; i++)
            {
                // page is declared inside the loop body, so each lambda captures its own value.
                string page = i % 2 == 0 ? "SearchLevel.aspx" : "GradeSchemaTest.aspx";
                loads[i] = Task.Run(() => new Browser().Get(page));
            }
            // Result blocks until each load finishes. Every page must contain the grid that
            // belongs to it.
            for (int i = 0; i < loads.Length; i++) Assert.Contains(i % 2 == 0 ? "levelGridView" : "gradeSchemaGridView", loads[i].Result);
        }

        [Fact]
        public void AnExceptionCaughtByTheControlLandsOnTheErrorPageAndIsRecorded()
        {
            string name = Unique("Hatalı");
            var browser = new Browser();
            browser.Get("GradeSchemaTest.aspx");
            Post(browser, G + "createNewGradeSchemaButton");
            Sql("ALTER TABLE GradeSchema RENAME TO GradeSchemaYedek"); // the database refuses the schema
            // The table is renamed back in finally, so a failing assert still restores it for the
            // tests that follow.
            try { Assert.Contains("Bir hata oluştu.", Post(browser, G + "saveGradeSchemaButton", G + "gradeSchemaNameTextBox", name, G + "txtPassingGrade", "50")); }
            finally { Sql("ALTER TABLE GradeSchemaYedek RENAME TO GradeSchema"); }
            // Exactly one exception row must be recorded, carrying its type, the control path, the
            // handler name and the message text.
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM Exception WHERE [Type] = 'System.Exception' AND ParentUserControl = '~/WebUserControls/GradeSchemaTest.ascx' AND ParentCodeBlock = 'saveGradeSchemaButton_Click' AND [Message] LIKE '%Grade Schema cannot be SAVED.%'")));
            // The failed save must not have stored the schema.
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM GradeSchema WHERE Name = '" + name + "'")));
        }
    }
}
