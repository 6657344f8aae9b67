/*
 * Checks a class web's content library, its media library, and the dashboard's period filters. A
 * lazily built open class of "Kimya I" gets the student and the instructor as members. Open
 * renders controls inside that class web. Upload follows a page's upload link and posts a
 * multipart file, as SharePoint's own form would. The dashboard test creates dated live classes
 * and an announcement, then posts period choices as a student and checks which items remain.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace BRADAVAN.Tests
{
    [Collection("site")]
    public class ContentTests
    {
        /// <summary>
        /// Callers add the control's folder themselves.
        /// </summary>
        const string Host = "_layouts/Host.aspx?control=";

        /// <summary>An open class of "Kimya I" (student ayilmaz, instructor mdemir); its code, the name of its web.</summary>
        static readonly Lazy<string> Class = new Lazy<string>(CreateClass);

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
        /// Finds or creates the person, adds the role row if missing, then enrols them in the
        /// class. The link table's name is "OfferedCourse" followed by the role.
        /// </summary>
        static void Member(string user, string role, string offeredCourseId)
        {
            string where = " FROM Person WHERE UserName = '" + user + "' AND Deleted = 0";
            // A new person gets the user name as first name and an empty last name.
            if (Sql("SELECT TOP 1 Id" + where) == null) Sql("INSERT INTO Person (Name, LastName, UserName) VALUES ('" + user + "', '', '" + user + "')");
            string id = Sql("SELECT TOP 1 Id" + where).ToString();
            if (Convert.ToInt32(Sql("SELECT COUNT(*) FROM " + role + " WHERE PersonId = " + id)) == 0) Sql("INSERT INTO " + role + " (PersonId" + (role == "Student" ? ", LevelId) VALUES (" + id + ", 0)" : ") VALUES (" + id + ")"));
            Sql("INSERT INTO OfferedCourse" + role + " (OfferedCourseId, PersonId) VALUES (" + offeredCourseId + ", " + id + ")");
        }

        /// <summary>
        /// Returns the class code, which is also its web's name: the course id, then year and
        /// month, then the class id. For example, course 12 and class 345 give "12" + yyyyMM +
        /// "345".
        /// </summary>
        static string CreateClass()
        {
            string unit = "Kimya Bölümü " + Guid.NewGuid().ToString("N").Substring(0, 6), O = "OfferedCourseManagement1$";
            Sql("INSERT INTO Organization (Name) VALUES ('" + unit + "')");
            Sql("INSERT INTO Course (Name, OrganizationId) SELECT 'Kimya I', Id FROM Organization WHERE Name = '" + unit + "'");
            string courseId = Sql("SELECT Course.Id FROM Course JOIN Organization ON Organization.Id = OrganizationId WHERE Organization.Name = '" + unit + "'").ToString();
            var browser = new Browser();
            browser.Get("TestOfferedCourse.aspx");
            // Selects the unit in the organization tree, then the course through its "Seç" link.
            browser.Post(new Dictionary<string, string>(), O + "OrganizationTree1$OrganizationDetailTree", "sel|" + Regex.Match(WebUtility.HtmlDecode(browser.Page), @"'sel\|([0-9_]+)'\)"">" + unit + "<").Groups[1].Value);
            Match select = Regex.Match(WebUtility.HtmlDecode(browser.Page), @"__doPostBack\('([^']+)','([^']*)'\)[^>]*>Seç<");
            browser.Post(new Dictionary<string, string>(), select.Groups[1].Value, select.Groups[2].Value);
            browser.Post(new Dictionary<string, string> { { O + "btnNew", "x" } });
            browser.Post(new Dictionary<string, string> { { O + "btnSave", "x" }, { O + "txtDescription", "Güz" }, { O + "txtStartDate", DateTime.Today.ToString("dd.MM.yyyy") } });
            // Read right after the save, MAX(Id) is the class just created.
            string id = Sql("SELECT MAX(Id) FROM OfferedCourse WHERE CourseId = " + courseId).ToString();
            Member("ayilmaz", "Student", id);
            Member("mdemir", "Instructor", id);
            return courseId + DateTime.Today.ToString("yyyyMM") + id;
        }


        /// <summary>
        /// Always renders in the class web, so every control sees this class.
        /// </summary>
        static string Open(Browser browser, string control)
        {
            return WebUtility.HtmlDecode(browser.Get(Host + control + ".ascx&web=/" + Class.Value));
        }

        /// <summary>Follows the page's upload link and posts the file there, as SharePoint's upload form does.</summary>
        static void Upload(Browser browser, string page, string file)
        {
            // Takes the first link to Upload.aspx on the given page.
            string link = Regex.Match(page, "href=\"([^\"]*/_layouts/Upload.aspx[^\"]*)\"").Groups[1].Value;
            var client = browser.client;
            // The upload page must offer a file input before the file is posted.
            Assert.Contains("type=\"file\"", client.GetStringAsync(link).Result);
            // The file body is three bytes, which the download test later compares.
            var content = new ByteArrayContent(new byte[] { 1, 2, 3 });
            // as a browser sends it: the name in UTF-8 (the part's headers go out as Latin-1)
            content.Headers.TryAddWithoutValidation("Content-Disposition", "form-data; name=\"file\"; filename=\"" + Encoding.GetEncoding(28591).GetString(Encoding.UTF8.GetBytes(file)) + "\"");
            var form = new MultipartFormDataContent { content };
            client.PostAsync(link, form).Result.EnsureSuccessStatusCode();
        }

        [Fact]
        public void TheClassContentsListTheItemsOfItsLibraryWithTheirUploadAndELearningLinks()
        {
            var instructor = Browser.SignedIn("mdemir");
            string page = Open(instructor, "WebUserControls/OfferedCourseContents");
            // The library id is the 36-character GUID in the "Yeni içerik yükle" link.
            string web = SiteFixture.Url + Class.Value, list = Regex.Match(page, "Upload.aspx\\?List=([0-9a-f-]{36})&RootFolder=\"").Groups[1].Value;
            Assert.Contains("<a href=\"" + web + "/_layouts/Upload.aspx?List=" + list + "&RootFolder=\">Yeni içerik yükle</a>", page);
            Upload(instructor, page, "Ders 1.pdf");
            Upload(instructor, page, "Çözümlü Sorular.docx");

            page = Open(Browser.SignedIn("ayilmaz"), "WebUserControls/OfferedCourseContents");
            string elearning = web + "/_layouts/SharePointLearningKit/Actions.aspx?ListId=" + list + "&ItemId=";
            // The E-learning links end in item ids 1 and 2, in upload order, which relies on the
            // class web's library starting empty.
            Assert.Contains("<a href=\"" + web + "/Ders Belgeleri/Ders 1.pdf\">Ders 1.pdf</a> <a href=\"" + elearning + "1\">E-öğrenme</a>", page);
            Assert.Contains("<a href=\"" + web + "/Ders Belgeleri/Çözümlü Sorular.docx\">Çözümlü Sorular.docx</a> <a href=\"" + elearning + "2\">E-öğrenme</a>", page);
            var file = Browser.SignedIn("ayilmaz").client.GetAsync(web + "/Ders Belgeleri/Ders 1.pdf").Result;
            Assert.Equal("application/pdf", file.Content.Headers.ContentType.MediaType);
            // The download returns the three uploaded bytes with a PDF content type, and an
            // anonymous request is refused with 403.
            Assert.Equal(new byte[] { 1, 2, 3 }, file.Content.ReadAsByteArrayAsync().Result);
            Assert.Equal(HttpStatusCode.Forbidden, new Browser().client.GetAsync(web + "/Ders Belgeleri/Ders 1.pdf").Result.StatusCode);
        }

        [Fact]
        public void TheMediaPreviewListsTheWebsMediaLibraryAndOffersNewItemsToDirectorsAndInstructorsOnly()
        {
            var instructor = Browser.SignedIn("mdemir");
            string page = Open(instructor, "PreviewMediaFile");
            Assert.Contains(">Yeni medya dosyası</a>", page);
            // The dotless "ı" in the file name tests non-ASCII names. In the link it appears
            // percent-encoded as its UTF-8 bytes %c4%b1.
            Upload(instructor, page, "Deney ı.mp4");
            Assert.Contains(">Yeni medya dosyası</a>", Open(Browser.SignedIn("yonetici"), "PreviewMediaFile"));

            page = Open(Browser.SignedIn("ayilmaz"), "PreviewMediaFile");
            // Students can see the media but are not offered the new-item link.
            Assert.DoesNotContain("Yeni medya dosyası", page);
            Assert.Contains("href=\"/" + Class.Value + "/Medya%20Kutuphanesi/Deney%20%c4%b1.mp4\">Deney ı.mp4</a>", page);

            var director = Browser.SignedIn("yonetici");
            // Without a web, the control uses the root site's media library, so the director's
            // upload lands there.
            Upload(director, WebUtility.HtmlDecode(director.Get(Host + "PreviewMediaFile.ascx")), "Kampus.jpg");
            Assert.Contains("href=\"/Medya%20Kutuphanesi/Kampus.jpg\">Kampus.jpg</a>", director.Get(Host + "PreviewMediaFile.ascx"));
        }
    
        /// <summary>
        /// Opens live-class management, starts a new entry and saves it from 11:00 to 12:00 on the
        /// given day.
        /// </summary>
        static void AddLiveClass(Browser instructor, string title, DateTime start)
        {
            const string M = "LiveClassManagement$";
            Open(instructor, "WebUserControls/LiveClassManagement");
            instructor.Post(new Dictionary<string, string> { { M + "createNewLiveClassButton", "x" } });
            instructor.Post(new Dictionary<string, string> { { M + "saveLiveClassButton", "x" }, { M + "baslikTextBox", title }, { M + "aciklamaTextBox", title }, { M + "baglantiTextBox", "http://canli.rentero.local/" },
                { M + "baslangicTextBox", start.ToString("dd.MM.yyyy") }, { M + "baslangicSaatDdl", "11" }, { M + "baslangicDakikaDdl", "00" }, { M + "bitisTextBox", start.ToString("dd.MM.yyyy") }, { M + "bitisSaatDdl", "12" }, { M + "bitisDakikaDdl", "00" } });
        }

        [Fact]
        public void ChoosingAPeriodInTheDashboardsDateFiltersNarrowsItsListToThatPeriod()
        {
            // The tag keeps this run's item titles apart from earlier runs'. D is the dashboard
            // control's name prefix.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6), D = "MemberActivitiesOverview$";
            var instructor = Browser.SignedIn("mdemir");
            // The live classes fall 1, 7 and 20 days ahead, so each filter period has a case just
            // inside and one just outside it.
            AddLiveClass(instructor, "Yarın " + tag, DateTime.Today.AddDays(1));
            AddLiveClass(instructor, "Haftaya " + tag, DateTime.Today.AddDays(7));
            AddLiveClass(instructor, "Ay sonu " + tag, DateTime.Today.AddDays(20));
            var director = Browser.SignedIn("yonetici");
            // Follows the "Yeni duyuru ekle" link, then posts the announcement form with an expiry
            // 7 days ahead.
            director.Get(Regex.Match(Open(director, "WebUserControls/AnnouncementViewer"), "href=\"([^\"]*)\">Yeni duyuru ekle<").Groups[1].Value);
            director.Post(new Dictionary<string, string> { { "Title", "Laboratuvar " + tag }, { "Body", "Önlük" }, { "Expires", DateTime.Today.AddDays(7).ToString("dd.MM.yyyy") } });

            var student = Browser.SignedIn("ayilmaz");
            string page = WebUtility.HtmlDecode(student.Get(Host + "WebUserControls/MemberActivitiesOverview.ascx"));
            // With no period chosen, even the 20-day item is listed.
            Assert.Contains("Ay sonu " + tag, page);
            // Posts the filter's dropdown with its new value, using the dropdown itself as the
            // postback target.
            Func<string, string, string> choose = (filter, days) => WebUtility.HtmlDecode(student.Post(new Dictionary<string, string> { { D + filter + "$ddlDate", days } }, D + filter + "$ddlDate"));
            // Choosing 1 day keeps tomorrow's class and drops the one a week out. Choosing 7 keeps
            // that one and drops the 20-day one.
            page = choose("dateFilterLiveClass", "1");
            Assert.Contains("Yarın " + tag, page);
            Assert.DoesNotContain("Haftaya " + tag, page);
            page = choose("dateFilterLiveClass", "7");
            Assert.Contains("Haftaya " + tag, page);
            Assert.DoesNotContain("Ay sonu " + tag, page);
            // The announcement appears in its own filter's 7-day list, with the source text
            // "Derslerden".
            Assert.Contains("<td>Laboratuvar " + tag + "</td><td>Derslerden</td>", choose("dateFilterAnnouncement", "7"));
        }
}
}
