using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace BRADAVAN.Tests
{
    [Collection("site")]
    public class AnnouncementTests
    {
        const string Host = "_layouts/Host.aspx?control=WebUserControls/", M = "AnnouncementManagement1$", I = M + "AnnouncementInfo1$";
        static readonly string NextWeek = DateTime.Today.AddDays(7).ToString("yyyy-MM-dd"), Yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");

        static Browser SignedIn(string user)
        {
            var browser = new Browser();
            browser.Get(Host + "LoginForm.ascx");
            browser.Post(new Dictionary<string, string> { { "LoginForm$txtUsername", user }, { "LoginForm$txtPassword", "Rentero.2009" }, { "LoginForm$btnLogin", "Giriş" } });
            return browser;
        }

        static string Save(Browser browser, string title, string body, string expiry, params string[] audience)
        {
            var values = new Dictionary<string, string> { { M + "buttonSave", "Kaydet" }, { I + "textBoxTitle", title }, { I + "textBoxBody", body }, { I + "textBoxExpiry", expiry } };
            foreach (string box in new[] { "checkBoxDirector", "checkBoxInstructor", "checkBoxStudent" }) values[I + box] = Array.IndexOf(audience, box) >= 0 ? "on" : "";
            return WebUtility.HtmlDecode(browser.Post(values));
        }

        static string Publish(Browser browser, string title, string expiry, params string[] audience)
        {
            browser.Get("TestAnnouncement.aspx");
            browser.Post(new Dictionary<string, string> { { M + "buttonCreate", "Yeni" } });
            return Save(browser, title, title + " ayrıntıları", expiry, audience);
        }

        static string Click(Browser browser, string row, string link)
        {
            foreach (Match tr in Regex.Matches(WebUtility.HtmlDecode(browser.Page), "<tr.*?</tr>", RegexOptions.Singleline))
                if (tr.Value.Contains(">" + row + "<"))
                    return WebUtility.HtmlDecode(browser.Post(new Dictionary<string, string>(), Regex.Match(tr.Value, @"__doPostBack\('([^']+" + link + ")'").Groups[1].Value));
            throw new Exception(row + " is not listed");
        }

        [Fact]
        public void AdministrativeAnnouncementsArePublishedEditedAndDeleted()
        {
            var browser = SignedIn("yonetici");
            Assert.Contains(">Bahar şenliği<", Publish(browser, "Bahar şenliği", NextWeek, "checkBoxStudent"));
            string form = Click(browser, "Bahar şenliği", "lnkEditAnnouncement");
            Assert.Contains("Bahar şenliği ayrıntıları", form);
            Assert.Matches("name=\"" + Regex.Escape(I + "checkBoxStudent") + "\"[^>]*checked", form);
            Assert.DoesNotMatch("name=\"" + Regex.Escape(I + "checkBoxInstructor") + "\"[^>]*checked", form);
            foreach (var missing in new[] { new[] { "", "b", NextWeek }, new[] { "t", "", NextWeek }, new[] { "t", "b", "" } })
                Assert.Contains("Başlık giriniz", Save(browser, missing[0], missing[1], missing[2], "checkBoxStudent"));
            string list = Save(browser, "Bahar şenliği ertelendi", "Yeni tarih", NextWeek, "checkBoxStudent", "checkBoxInstructor");
            Assert.Contains(">Bahar şenliği ertelendi<", list);
            Assert.DoesNotContain(">t<", list);
            Assert.DoesNotContain(">Bahar şenliği ertelendi<", Click(browser, "Bahar şenliği ertelendi", "lnkDeleteAnnouncement"));
            Assert.Contains(">Eski duyuru<", Publish(browser, "Eski duyuru", NextWeek, "checkBoxDirector"));
            Click(browser, "Eski duyuru", "lnkEditAnnouncement");
            Assert.DoesNotContain(">Eski duyuru<", Save(browser, "Eski duyuru", "x", Yesterday, "checkBoxDirector"));
        }

        [Fact]
        public void AStudentSeesTheAnnouncementsForStudentsUntilTheyExpire()
        {
            var director = SignedIn("yonetici");
            Publish(director, "Sınav takvimi", NextWeek, "checkBoxStudent");
            Publish(director, "Toplantı", NextWeek, "checkBoxInstructor");
            var student = SignedIn("ayilmaz");
            string viewer = WebUtility.HtmlDecode(student.Get(Host + "AnnouncementViewer.ascx"));
            Assert.Contains("<b>Sınav takvimi</b>", viewer);
            Assert.DoesNotContain("Toplantı", viewer);
            Assert.Contains("<b>Toplantı</b>", WebUtility.HtmlDecode(SignedIn("mdemir").Get(Host + "AnnouncementViewer.ascx")));
            Click(director, "Sınav takvimi", "lnkEditAnnouncement");
            Save(director, "Sınav takvimi", "x", Yesterday, "checkBoxStudent");
            Assert.DoesNotContain("Sınav takvimi", WebUtility.HtmlDecode(student.Get(Host + "AnnouncementViewer.ascx")));
        }
    }
}
