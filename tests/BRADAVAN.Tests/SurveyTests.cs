/*
 * Drives the survey pages of the running site as the director, a student and an instructor
 * account. NewSurvey signs in, creates and saves a survey through SurveyManagement, and opens it
 * for editing. Post clicks a named button of that control, Click follows a grid row's postback
 * link, and Checked reads a checkbox's state from the returned HTML. The tests edit and delete
 * surveys and questions, answer a survey, and check who is asked to answer and who may see the
 * results.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace BRADAVAN.Tests
{
    [Collection("site")]
    public class SurveyTests
    {
        /// <summary>
        /// M is the prefix the fields of the SurveyManagement control carry, so callers pass bare
        /// control ids.
        /// </summary>
        const string Host = "_layouts/Host.aspx?control=WebUserControls/", M = "SurveyManagement$";


        static string Post(Browser browser, string button, params string[] fields)
        {
            // Any value under the button's name makes it the clicked button. The remaining fields
            // come as id/value pairs.
            var values = new Dictionary<string, string> { { M + button, "x" } };
            for (int i = 0; i < fields.Length; i += 2) values[M + fields[i]] = fields[i + 1];
            // Decoded so that entity-encoded characters compare as plain text.
            return WebUtility.HtmlDecode(browser.Post(values));
        }

        /// <summary>Clicks the link <paramref name="link"/> in the grid row that shows <paramref name="row"/>.</summary>
        static string Click(Browser browser, string row, string link)
        {
            // A row matches when one element's text is exactly row. The postback target sent as
            // __EVENTTARGET is the first __doPostBack argument ending in link.
            foreach (Match tr in Regex.Matches(WebUtility.HtmlDecode(browser.Page), "<tr.*?</tr>", RegexOptions.Singleline))
                if (tr.Value.Contains(">" + row + "<"))
                    return WebUtility.HtmlDecode(browser.Post(new Dictionary<string, string>(), Regex.Match(tr.Value, @"__doPostBack\('([^']+" + link + ")'").Groups[1].Value));
            throw new Exception(row + " is not listed");
        }

        static bool Checked(string page, string box)
        {
            // checked must appear after the name, within the same input tag.
            return Regex.IsMatch(page, "<input[^>]*name=\"" + Regex.Escape(M + box) + "\"[^>]*checked");
        }

        /// <summary>Creates a survey as the director and opens it for editing.</summary>
        static Browser NewSurvey(string title, params string[] audience)
        {
            var browser = Browser.SignedIn("yonetici");
            browser.Get(Host + "SurveyManagement.ascx");
            // The new-survey form must not yet offer the add-question button.
            Assert.DoesNotContain("btnAddSurveyQuestion", Post(browser, "btnCreateNewSurvey"));
            var fields = new List<string> { "txtSurveyTitle", title, "txtSurveyDescription", title + " açıklaması" };
            // Each audience box is sent as on, which ticks it.
            foreach (string box in audience) fields.AddRange(new[] { box, "on" });
            Assert.Contains("Kayıt başarılı", Post(browser, "saveSurveyButton", fields.ToArray()));
            Click(browser, title, "lnkEditSurvey");
            return browser;
        }

        [Fact]
        public void ASurveyIsCreatedForItsAudienceEditedAndDeleted()
        {
            var browser = NewSurvey("Dönem sonu anketi", "chkDirector", "chkStudent");
            string form = WebUtility.HtmlDecode(browser.Page);
            Assert.Contains("Dönem sonu anketi açıklaması", form);
            Assert.True(Checked(form, "chkDirector") && Checked(form, "chkStudent") && !Checked(form, "chkInstructor"));
            // The empty value overrides the checked chkStudent that Browser.Post copied from the
            // page. The form reloaded below shows it unticked.
            Post(browser, "saveSurveyButton", "txtSurveyTitle", "Yıl sonu anketi", "chkStudent", "");
            form = Click(browser, "Yıl sonu anketi", "lnkEditSurvey");
            Assert.True(Checked(form, "chkDirector") && !Checked(form, "chkStudent"));
            Post(browser, "cancelSurveyFormButton");
            string list = Click(browser, "Yıl sonu anketi", "lnkDeleteSurvey");
            Assert.Contains("Kayıt Silindi.", list);
            Assert.DoesNotContain("Yıl sonu anketi", list);
        }

        [Fact]
        public void AQuestionIsAddedWithItsChoicesEditedAndDeleted()
        {
            var browser = NewSurvey("Soru anketi");
            Post(browser, "btnAddSurveyQuestion");
            // Options go one per line. The trailing blank line is not kept, since the textarea
            // below ends with a single newline after the last option.
            Assert.Contains("Kayıt başarılı", Post(browser, "btnSaveSurveyQuestion", "txtSurveyQuestionTitle", "Ödevler yeterli mi?", "txtSurveyQuestionOptions", "Evet\r\nHayır\r\n", "chkSurveyQuestionRequired", "on"));
            string form = Click(browser, "Ödevler yeterli mi?", "lnkEditSurveyQuestion");
            Assert.Matches(">\\s*Evet\nHayır\n</textarea>", form);
            Assert.True(Checked(form, "chkSurveyQuestionRequired"));
            // Sending an empty value for the required box clears it, as the later assertion shows.
            Post(browser, "btnSaveSurveyQuestion", "txtSurveyQuestionTitle", "Ödevler zor mu?", "txtSurveyQuestionOptions", "Evet\r\nHayır\r\nBiraz", "chkSurveyQuestionRequired", "");
            form = Click(browser, "Ödevler zor mu?", "lnkEditSurveyQuestion");
            Assert.Matches(">\\s*Evet\nHayır\nBiraz\n</textarea>", form);
            Assert.False(Checked(form, "chkSurveyQuestionRequired"));
            Post(browser, "btnCancelSurveyQuestion");
            form = Click(browser, "Ödevler zor mu?", "lnkDeleteSurveyQuestion");
            Assert.Contains("Kayıt Silindi.", form);
            Assert.DoesNotContain("Ödevler zor mu?", form);
        }

        [Fact]
        public void ASurveyMadeUnderARenamedOnesTitleIsAnsweredThroughItsOwnLink()
        {
            // The first survey is renamed, then a second one is made under its old title. The
            // student's link must lead to the second survey's own list, whose name carries a 1
            // suffix.
            Post(NewSurvey("Kantin anketi", "chkStudent"), "saveSurveyButton", "txtSurveyTitle", "Eski kantin anketi");
            var browser = NewSurvey("Kantin anketi", "chkStudent");
            Post(browser, "btnAddSurveyQuestion");
            Post(browser, "btnSaveSurveyQuestion", "txtSurveyQuestionTitle", "Kantin temiz mi?", "txtSurveyQuestionOptions", "Evet\r\nHayır", "chkSurveyQuestionRequired", "on");

            var student = Browser.SignedIn("ayilmaz");
            string link = Regex.Match(WebUtility.HtmlDecode(student.Get(Host + "SurveyListBrief.ascx")), "href=\"([^\"]*)\">Kantin anketi<").Groups[1].Value;
            Assert.StartsWith("/Lists/Kantin anketi1/NewForm.aspx?Source=", link);
            Assert.Contains("Kantin temiz mi? *", WebUtility.HtmlDecode(student.Get(link)));
        }

        [Fact]
        public void OnlyTheAudienceIsAskedToAnswerASurveyUntilTheyHaveAnswered()
        {
            var browser = NewSurvey("Ders memnuniyeti", "chkStudent");
            Post(browser, "btnAddSurveyQuestion");
            Post(browser, "btnSaveSurveyQuestion", "txtSurveyQuestionTitle", "Dersi beğendiniz mi?", "txtSurveyQuestionOptions", "Evet\r\nHayır", "chkSurveyQuestionRequired", "on");

            var student = Browser.SignedIn("ayilmaz");
            string surveys = WebUtility.HtmlDecode(student.Get(Host + "SurveyListBrief.ascx"));
            string link = Regex.Match(surveys, "href=\"([^\"]*)\">Ders memnuniyeti<").Groups[1].Value;
            Assert.StartsWith("/Lists/Ders memnuniyeti/NewForm.aspx?Source=", link);
            Assert.Contains("<li>Ders memnuniyeti</li>", student.Get(Host + "SurveyList.ascx"));
            Assert.Contains("Dersi beğendiniz mi? *", WebUtility.HtmlDecode(student.Get(link)));
            // The question's title serves as the answer field's name on the answer form.
            student.Post(new Dictionary<string, string> { { "Dersi beğendiniz mi?", "Evet" } });
            // After answering, the returned page no longer names the survey.
            Assert.DoesNotContain("Ders memnuniyeti", student.Page);

            string results = Regex.Match(WebUtility.HtmlDecode(Browser.SignedIn("yonetici").Get(Host + "SurveyManagement.ascx")), ">Ders memnuniyeti<.*?href=\"([^\"]*)\">Sonuçlar<").Groups[1].Value;
            // A browser without a session is refused with 403. client is used directly because Get
            // would throw on that status.
            Assert.Equal(HttpStatusCode.Forbidden, new Browser().client.GetAsync(results).Result.StatusCode);
            // The result row shows the student's user name, a second value, an empty cell and the
            // chosen answer.
            Assert.Matches("<td>ayilmaz</td><td>[^<]+</td><td></td><td>Evet</td>", Browser.SignedIn("yonetici").Get(results));

            // The instructor account is outside the audience, so it gets the no-survey message.
            string instructor = WebUtility.HtmlDecode(Browser.SignedIn("mdemir").Get(Host + "SurveyListBrief.ascx"));
            Assert.Contains("Şu anda cevaplamanız istenen anket bulunmamaktadır.", instructor);
            Assert.DoesNotContain("Ders memnuniyeti", instructor);
        }
    }
}
