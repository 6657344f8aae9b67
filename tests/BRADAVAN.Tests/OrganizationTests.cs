/*
 * Tests the organization unit pages. Units are created, renamed and deleted through OrgTest.aspx's
 * tree and form, and a unit is found by a fragment of its name on SearchOrganization.aspx and
 * handed back to an opener page. Names get a GUID suffix, and results are checked in the database
 * over a direct SQL connection. The tree is read from the decoded page, where each node's postback
 * argument 'sel|path' gives its place. Selecting a unit means posting that argument to the tree
 * control.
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
    public class OrganizationTests
    {
        /// <summary>
        /// M prefixes the management control; Name is its unit name box and Tree its tree, which
        /// takes 'sel|path' postbacks.
        /// </summary>
        const string M = "OrganizationManagement1$", Name = M + "OrganizationInfo1$textBoxOrganizationName", Tree = M + "OrganizationTree1$OrganizationDetailTree";

        static object Sql(string statement)
        {
            using (var connection = new SqlConnection(SqlServerFixture.Rentero.Replace("127.0.0.1,24330", "127.0.0.1," + SiteFixture.SqlPort)))
            {
                connection.Open();
                return new SqlCommand(statement, connection).ExecuteScalar();
            }
        }

        static string Unique(string prefix)
        {
            return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        static string Text(Browser browser)
        {
            return WebUtility.HtmlDecode(browser.Page);
        }

        /// <summary>The tree path of the node showing <paramref name="name"/> (null when the tree does not show it).</summary>
        static string Node(Browser browser, string name)
        {
            // A path is digit groups joined by underscores, so a child's path is its parent's path
            // plus "_n", as the first test asserts.
            Match m = Regex.Match(Text(browser), @"'sel\|([0-9_]+)'\)"">" + Regex.Escape(name) + "<");
            return m.Success ? m.Groups[1].Value : null;
        }

        static string Press(Browser browser, string button, string name = null)
        {
            // Only the button, with a dummy value, and the name when given are posted.
            var fields = new Dictionary<string, string> { { M + button, "x" } };
            if (name != null) fields[Name] = name;
            browser.Post(fields);
            return Text(browser);
        }

        static int Create(Browser browser, string name)
        {
            Assert.Contains("Kayıt Kaydedildi.", Press(browser, "btnSave", name));
            // The Id is looked up by the unique name for later SQL checks.
            return Convert.ToInt32(Sql("SELECT Id FROM Organization WHERE Name = '" + name + "'"));
        }

        static void Select(Browser browser, string name)
        {
            // If the tree does not show the name, Node gives null and only "sel|" is posted.
            browser.Post(new Dictionary<string, string>(), Tree, "sel|" + Node(browser, name));
        }

        [Fact]
        public void ATopUnitAndAChildUnitAppearInTheTree()
        {
            string top = Unique("Fen Fakültesi"), child = Unique("Matematik Bölümü");
            var browser = new Browser();
            browser.Get("OrgTest.aspx");
            Create(browser, top);
            // After a save, pressing new shows the saved unit in a read-only field. The next save
            // then makes a child of it, as the path check below confirms.
            Assert.Contains("value=\"" + top + "\" readonly", Press(browser, "btnNew"));
            Create(browser, child);
            Assert.Matches("^" + Node(browser, top) + "_[0-9]+$", Node(browser, child));
            Assert.StartsWith("0_", Node(browser, top));
        }

        [Fact]
        public void AUnitIsRenamed()
        {
            string name = Unique("Fizik"), renamed = Unique("Fizik Bölümü");
            var browser = new Browser();
            browser.Get("OrgTest.aspx");
            int id = Create(browser, name);
            Select(browser, name);
            Assert.Contains("Kayıt Güncellendi.", Press(browser, "btnSave", renamed));
            // The old name must be gone from the tree, so the tree is rebuilt after the update.
            Assert.Null(Node(browser, name));
            Assert.NotNull(Node(browser, renamed));
            Assert.Equal(renamed, Sql("SELECT Name FROM Organization WHERE Id = " + id));
        }

        [Fact]
        public void AnUnusedUnitIsDeletedAndOneInUseIsRefused()
        {
            string name = Unique("Kimya");
            var browser = new Browser();
            browser.Get("OrgTest.aspx");
            int id = Create(browser, name);
            // A course using the unit blocks deletion, and then a person using it does. Once that
            // person is marked Deleted, the unit is deleted.
            Sql("INSERT INTO Course (OrganizationId) VALUES (" + id + ")");
            Select(browser, name);
            Assert.Contains("Organizasyon, bir veya birden çok ders için kullanıldığından silinememektedir.", Press(browser, "btnDelete"));
            Sql("DELETE FROM Course WHERE OrganizationId = " + id);
            Sql("INSERT INTO Person (OrganizationId) VALUES (" + id + ")");
            Assert.Contains("Organizasyon, bir veya birden çok kişi için kullanıldığından silinememektedir.", Press(browser, "btnDelete"));
            Sql("UPDATE Person SET Deleted = 1 WHERE OrganizationId = " + id);
            Assert.Contains("Kayıt Silindi.", Press(browser, "btnDelete"));
            Assert.Null(Node(browser, name));
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM Organization WHERE Id = " + id)));
        }

        static string Search(Browser browser, string fragment)
        {
            browser.Get("SearchOrganization.aspx");
            browser.Post(new Dictionary<string, string> { { "txtOrganizationName", fragment }, { "btnSearch", "Ara" } });
            return Text(browser);
        }

        /// <summary>Selects the row showing <paramref name="name"/> and presses OK.</summary>
        static string Pick(Browser browser, string name)
        {
            // A result row has the name cell followed by a select link posting back to
            // gwOrganizations. Its argument is replayed to select the row before OK is pressed.
            Match row = Regex.Match(Text(browser), "<td>" + Regex.Escape(name) + @"</td><td><a href=""javascript:__doPostBack\('gwOrganizations','([^']+)'");
            browser.Post(new Dictionary<string, string>(), "gwOrganizations", row.Groups[1].Value);
            // OK answers with the script that passes the name and Id to self.parent.setValues.
            return browser.Post(new Dictionary<string, string> { { "btnOK", "Tamam" } });
        }

        [Fact]
        public void AUnitIsFoundByAFragmentOfItsNameAndPicked()
        {
            string name = Unique("Matematik"), other = Unique("Tarih");
            Sql("INSERT INTO Organization (Name) VALUES ('" + other + "')");
            Sql("INSERT INTO Organization (Name) VALUES ('" + name + "')");
            object id = Sql("SELECT Id FROM Organization WHERE Name = '" + name + "'");
            var browser = new Browser();
            // Dropping the first three characters checks that a fragment from inside the name is
            // enough.
            Assert.Contains(name, Search(browser, name.Substring(3)));
            Assert.DoesNotContain(other, Text(browser));
            Assert.Contains("self.parent.setValues('" + name + "', '" + id + "');", Pick(browser, name));
        }

        [Fact]
        public void OpenPopupTakesThePickedUnitIntoItsTextValuePair()
        {
            string name = Unique("Biyoloji");
            Sql("INSERT INTO Organization (Name) VALUES ('" + name + "')");
            var browser = new Browser();
            string page = browser.Get("Samples/OpenPopup.aspx");
            // Reads from the sample's setValues which element ids receive the text and the value,
            // so the test can post the popup's answer into them as the script would.
            Match target = Regex.Match(page, @"function setValues\(text, value\) \{\s*document.getElementById\('(\w+)'\).value = text;\s*document.getElementById\('(\w+)'\).value = value;");
            Assert.Contains("'/SearchOrganization.aspx'", page);

            var popup = new Browser();
            Search(popup, name);
            Match call = Regex.Match(Pick(popup, name), @"self.parent.setValues\('([^']*)', '([^']*)'\)");
            // The picked name and Id are posted under the form names of those elements. The
            // regexes expect the first element with name before id and the second with id before
            // name.
            browser.Post(new Dictionary<string, string> { { "Button1", "Gönder" },
                { Regex.Match(page, "name=\"([^\"]+)\" id=\"" + target.Groups[1].Value + "\"").Groups[1].Value, call.Groups[1].Value },
                { Regex.Match(page, "id=\"" + target.Groups[2].Value + "\" name=\"([^\"]+)\"").Groups[1].Value, call.Groups[2].Value } });
            // After the post the control shows the name in its text box and keeps the Id in its
            // hidden field.
            Assert.Contains("value=\"" + name + "\" name=\"ucOrganization$txtText\"", Text(browser));
            Assert.Contains("name=\"ucOrganization$hdnValue\" value=\"" + call.Groups[2].Value + "\"", Text(browser));
        }
    }
}
