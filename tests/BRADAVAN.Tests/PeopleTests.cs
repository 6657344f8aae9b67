/*
 * Tests the person pages against the separate PeopleSite server and database. Persons are made
 * through TestSearchUser.aspx or seeded with SQL. Results are checked in the tables: roles, level,
 * unit, and the security Id and SIP address that must match what ADManager reports. Other tests
 * cover validation, search, edit, soft deletion and password mails. Mails are read as files from
 * the fixture's mail folder, newest first, and a mailed password must sign the person in.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using BRADAVAN.AD.Manager;
using Xunit;

namespace BRADAVAN.Tests
{
    /// <summary>A site of the people tests' own: they change the passwords of the directory's accounts, which other tests sign in with.</summary>
    public class PeopleSite : SiteFixture
    {
        /// <summary>
        /// The static values are set once when the class is first used, so Url and the base
        /// constructor see the same ports. The GUID in the folder name keeps this run's mails
        /// apart.
        /// </summary>
        public static readonly int WebPort = FreePort(), SqlPort = FreePort();
        public static readonly string Url = "http://127.0.0.1:" + WebPort + "/", MailFolder = Path.Combine(Path.GetTempPath(), "rentero-mail-" + Guid.NewGuid().ToString("N"));

        public PeopleSite() : base(WebPort, SqlPort, MailFolder) { }
    }

    /// <summary>
    /// Tests in this collection run one after another and share a single PeopleSite.
    /// </summary>
    [CollectionDefinition("people")]
    public class PeopleCollection : ICollectionFixture<PeopleSite> { }

    [Collection("people")]
    public class PeopleTests
    {
        /// <summary>
        /// Host is the page prefix through which a control is fetched by path. U prefixes the user
        /// management control nested in the search control.
        /// </summary>
        const string Host = "_layouts/Host.aspx?control=WebUserControls/", U = "SearchUser1$UserManagement1$";

        static object Sql(string statement)
        {
            using (var connection = new SqlConnection(SqlServerFixture.Rentero.Replace("127.0.0.1,24330", "127.0.0.1," + PeopleSite.SqlPort)))
            {
                connection.Open();
                return new SqlCommand(statement, connection).ExecuteScalar();
            }
        }

        static string Tag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        static Browser SignedIn(string user, string password = "Rentero.2009")
        {
            return Browser.SignedIn(user, password, PeopleSite.Url);
        }

        /// <summary>Posts the user form of TestSearchUser.aspx with the given fields (names after the form's prefix).</summary>
        static string Post(Browser browser, params string[] fields)
        {
            var values = new Dictionary<string, string>();
            // Names starting with SearchUser1 belong to the outer search control and are kept.
            // Others get U, so "txtName" is posted as SearchUser1$UserManagement1$txtName.
            for (int i = 0; i < fields.Length; i += 2) values[(fields[i].StartsWith("SearchUser1") ? "" : U) + fields[i]] = fields[i + 1];
            return WebUtility.HtmlDecode(browser.Post(values));
        }

        static int Unit(string tag)
        {
            Sql("INSERT INTO Organization (Name) VALUES ('Matematik Bölümü " + tag + "')");
            // The newest unit Id is taken as the one just inserted.
            return Convert.ToInt32(Sql("SELECT MAX(Id) FROM Organization"));
        }

        /// <summary>A person of the unit with the given roles (any other person of that user name is deleted first).</summary>
        static int Person(string userName, string name, int unit, string role)
        {
            // Earlier persons of this user name are marked Deleted, so lookups by user name meet
            // only the new one. A student row is given LevelId 0.
            Sql("UPDATE Person SET Deleted = 1 WHERE UserName = '" + userName + "'");
            Sql("INSERT INTO Person (Name, LastName, UserName, Email, OrganizationId) VALUES ('" + name + "', 'Kaya', '" + userName + "', '" + userName + "@rentero.local', " + unit + ")");
            int id = Convert.ToInt32(Sql("SELECT MAX(Id) FROM Person"));
            Sql("INSERT INTO " + role + " (PersonId" + (role == "Student" ? ", LevelId) VALUES (" + id + ", 0)" : ") VALUES (" + id + ")"));
            return id;
        }

        static string Row(Browser browser, string text)
        {
            // Answers the first decoded row with a cell whose text is exactly text, or null if
            // there is none.
            return Regex.Matches(WebUtility.HtmlDecode(browser.Page), "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(">" + text + "<"));
        }

        /// <summary>Selects the grid row showing <paramref name="text"/> into the form.</summary>
        static string Pick(Browser browser, string text)
        {
            // The row's select link carries an argument such as Select$3, which is posted to the
            // persons grid.
            return WebUtility.HtmlDecode(browser.Post(new Dictionary<string, string>(), "SearchUser1$gwPersons", Regex.Match(Row(browser, text), @"Select\$\d+").Value));
        }

        /// <summary>The password in the newest mail to <paramref name="to"/>; while ASP.NET's request validation would refuse it in
        /// the sign-in form ("&lt;" before a letter, "&amp;#"), <paramref name="reset"/> has another one mailed.</summary>
        static string MailedPassword(string to, Action reset)
        {
            while (true)
            {
                // Files are read newest first, and the first one addressed to `to` is used; First
                // throws if there is none. The body after the first blank line is base64 UTF-8
                // text, and the password follows "Yeni şifreniz: ". Because reset writes a newer
                // file, the next pass reads the new password.
                string mail = Directory.GetFiles(PeopleSite.MailFolder).OrderByDescending(File.GetLastWriteTimeUtc).Select(File.ReadAllText).First(m => m.Contains("To: " + to));
                string body = Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\r\n\r\n")).Trim()));
                string password = Regex.Match(body, @"Yeni şifreniz: (\S+)").Groups[1].Value;
                // A password is refused if "<" is followed by a letter, "!", "/" or "?", or if it
                // contains "&#".
                if (!Regex.IsMatch(password, "<[a-zA-Z!/?]|&#")) return password;
                reset();
            }
        }

        static int Mails()
        {
            // Gives zero before the first mail has created the folder.
            return Directory.Exists(PeopleSite.MailFolder) ? Directory.GetFiles(PeopleSite.MailFolder).Length : 0;
        }

        [Fact]
        public void APersonIsCreatedWithRolesLevelAndUnitAndGetsItsSidAndSipAddressFromTheDirectory()
        {
            // `where` selects the live row of the user name; earlier rows are marked Deleted below
            // so the test can run again.
            string tag = Tag(), unit = Unit(tag).ToString(), where = " WHERE UserName = 'mdemir' AND Deleted = 0";
            Sql("INSERT INTO Level (Name, Priority) VALUES ('Başlangıç " + tag + "', 1)");
            string level = Sql("SELECT Id FROM Level WHERE Name = 'Başlangıç " + tag + "'").ToString();
            Sql("UPDATE Person SET Deleted = 1" + where);
            var browser = SignedIn("yonetici");
            browser.Get("TestSearchUser.aspx");
            // Posting with the Student box as event target must return the page with the level
            // list shown.
            Assert.Contains("display = 'block'", browser.Post(new Dictionary<string, string> { { U + "chklist$2", "Student" } }, U + "chklist$2"));
            Assert.Contains("Kayıt başarılı", Post(browser, "txtName", "Mehmet", "txtLastname", "Demir", "txtUsername", "mdemir", "txtEmail", "mdemir@rentero.local",
                "hdnOrganizationId", unit, "chklist$0", "Director", "chklist$1", "Instructor", "chklist$2", "Student", "ddlLevels", level, "btnSave", "Kaydet"));
            // Expected: the directory's security Id, "sip:" plus the email, and the unit Id,
            // joined by spaces.
            using (var directory = new ADManager())
                Assert.Equal(directory.getSecurityIDOfUser("mdemir") + " sip:mdemir@rentero.local " + unit, Sql("SELECT SecurityId + ' ' + SipAddress + ' ' + CAST(OrganizationId AS nvarchar) FROM Person" + where));
            // "level 1 1" means the student row has the chosen level and the person has exactly
            // one Director and one Instructor row.
            Assert.Equal(level + " 1 1", Sql("SELECT CAST(LevelId AS nvarchar) + ' ' + CAST((SELECT COUNT(*) FROM Director WHERE PersonId = s.PersonId) AS nvarchar) + ' ' + "
                + "CAST((SELECT COUNT(*) FROM Instructor WHERE PersonId = s.PersonId) AS nvarchar) FROM Student s WHERE PersonId IN (SELECT Id FROM Person" + where + ")"));
        }

        [Fact]
        public void AFormWithoutRequiredDataOrWithABadEmailOrATakenUserNameOrEmailIsRefused()
        {
            string user = "p" + Tag(), email = user + "@rentero.local";
            var browser = SignedIn("yonetici");
            browser.Get("TestSearchUser.aspx");
            // No role is ticked, so the save is refused. The later posts tick Instructor and vary
            // one field each: a malformed email, a taken user name and a taken email.
            Assert.Contains("Yetersiz bilgi girdiniz.", Post(browser, "txtName", "Ali", "txtLastname", "Can", "txtUsername", user, "txtEmail", email, "hdnOrganizationId", Unit(user).ToString(), "btnSave", "Kaydet"));
            Assert.Contains("Girilen mail adresi uygun değil.", Post(browser, "txtEmail", user + "@", "chklist$1", "Instructor", "btnSave", "Kaydet"));
            Assert.Contains("Belirttiğiniz kullanıcı adı ile kayıtlı", Post(browser, "txtUsername", "yonetici", "txtEmail", email, "chklist$1", "Instructor", "btnSave", "Kaydet"));
            Assert.Contains("Belirttiğiniz mail adresi ile kayıtlı", Post(browser, "txtUsername", user, "txtEmail", "yonetici@rentero.local", "chklist$1", "Instructor", "btnSave", "Kaydet"));
            // None of the four posts may have created the person.
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM Person WHERE UserName = '" + user + "'")));
        }

        [Fact]
        public void PeopleAreFoundByAFieldAndRolePickedEditedAndDeletedButNotOneself()
        {
            string tag = Tag(), name = "Zeynep" + tag;
            int id = Person("z" + tag, name, Unit(tag), "Student");
            Person("y" + tag, "Yeni" + tag, Unit(tag), "Student");
            var browser = SignedIn("yonetici");
            browser.Get("TestSearchUser.aspx");
            // Searching with the Director role must leave out the student.
            Assert.DoesNotContain(name, Post(browser, "txtName", tag, "chklist$0", "Director", "btnFindUser", "Ara"));
            Post(browser, "btnClear", "Yeni");
            Post(browser, "txtName", tag, "chklist$2", "Student", "btnFindUser", "Ara");
            Assert.Contains("Öğrenci", Row(browser, name));
            Assert.Contains("value=\"z" + tag + "@rentero.local\"", Pick(browser, name));
            // Ticking Instructor while saving keeps the Student role, which gives "555 1 1" below.
            Assert.Contains("Kayıt başarılı", Post(browser, "txtPhone", "555", "chklist$1", "Instructor", "btnSave", "Kaydet"));
            Assert.NotNull(Row(browser, name)); // the list is refreshed
            Assert.Equal("555 1 1", Sql("SELECT PhoneNo + ' ' + CAST((SELECT COUNT(*) FROM Instructor WHERE PersonId = Id) AS nvarchar) + ' ' + CAST((SELECT COUNT(*) FROM Student WHERE PersonId = Id) AS nvarchar) FROM Person WHERE Id = " + id));
            Post(browser, "txtName", tag, "btnFindUser", "Ara");
            // Another person's form offers the delete button.
            Assert.Contains(U + "btnDelete", Pick(browser, name));
            Assert.Contains("Kayıt Silindi.", Post(browser, "btnDelete", "Sil"));
            // Deleting marks the person Deleted and removes both role rows, so the sum is exactly
            // 1.
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT Deleted + (SELECT COUNT(*) FROM Student WHERE PersonId = Id) + (SELECT COUNT(*) FROM Instructor WHERE PersonId = Id) FROM Person WHERE Id = " + id)));
            Post(browser, "btnClear", "Yeni");
            Post(browser, "txtName", tag, "btnFindUser", "Ara");
            Pick(browser, "Yeni" + tag);
            // The row is removed while the form still holds it, so saving must fail.
            Sql("DELETE FROM Person WHERE Name = 'Yeni" + tag + "'"); // removed meanwhile
            Assert.Contains("Kullanıcı kaydı başarısız", Post(browser, "txtPhone", "556", "btnSave", "Kaydet"));
            Post(browser, "btnClear", "Yeni");
            Post(browser, "txtUsername", "yonetici", "btnFindUser", "Ara");
            // The signed-in user's own form offers no delete button.
            Assert.DoesNotContain(U + "btnDelete", Pick(browser, "yonetici"));
        }

        [Fact]
        public void SearchUserResetsThePasswordsOfTheTickedPeople()
        {
            string tag = Tag();
            Person("ayilmaz", "Ayşe" + tag, Unit(tag), "Student");
            Person("o" + tag, "Ömer" + tag, Unit(tag), "Student");
            var browser = SignedIn("yonetici");
            browser.Get("TestSearchUser.aspx");
            Post(browser, "txtName", tag, "btnFindUser", "Ara");
            int mails = Mails();
            // reset ticks the row's chkAdd box, found by name, and presses the password change
            // button. MailedPassword calls it again when a password would be refused.
            Action reset = () => Post(browser, Regex.Match(Row(browser, "Ayşe" + tag), "name=\"([^\"]*chkAdd)\"").Groups[1].Value, "on", "SearchUser1$btnChangePasswords", "Şifre değiştir");
            reset();
            // One press writes exactly one mail.
            Assert.Equal(mails + 1, Mails());
            // Default.aspx as the landing path marks a successful sign-in.
            Assert.Equal("Default.aspx", SignedIn("ayilmaz", MailedPassword("ayilmaz@rentero.local", reset)).Path);
        }

        [Fact]
        public void AForgottenPasswordIsMailedAndSignsThePersonIn()
        {
            Person("mdemir", "Mehmet", Unit(Tag()), "Instructor");
            var browser = new Browser(PeopleSite.Url);
            // reset posts the address to WelcomeMenu's password form from a browser that is not
            // signed in.
            Action reset = () =>
            {
                browser.Get(Host + "WelcomeMenu.ascx");
                browser.Post(new Dictionary<string, string> { { "WelcomeMenu$textBoxEmail", "mdemir@rentero.local" }, { "WelcomeMenu$buttonCreatePassword", "x" } });
            };
            reset();
            // After the reset, the default password no longer signs in.
            Assert.NotEqual("Default.aspx", SignedIn("mdemir").Path);
            var person = SignedIn("mdemir", MailedPassword("mdemir@rentero.local", reset));
            Assert.Equal("Default.aspx", person.Path);
            Assert.Contains("Hoş geldiniz, Mehmet Kaya", WebUtility.HtmlDecode(person.Get(Host + "WelcomeMenu.ascx")));
        }

        [Fact]
        public void TheMenusOfferThePersonalSiteToASignedInPersonOnly()
        {
            var person = SignedIn("yonetici");
            // Each role menu links the personal site for the signed-in user and shows it disabled
            // to a browser that is not signed in.
            foreach (string menu in new[] { "DirectorHorizontalMenu", "InstructorHorizontalMenu", "StudentHorizontalMenu" })
            {
                Assert.Contains("href=\"/Sayfalar/SiteOlustur.aspx\"", person.Get(Host + menu + ".ascx"));
                Assert.Contains("disabled=\"true\">Kişisel Sayfam", new Browser(PeopleSite.Url).Get(Host + menu + ".ascx"));
            }
        }
    }
}
