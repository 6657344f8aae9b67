/*
 * Drives MessageBox.aspx with a fresh Browser per test. The message from the query string is
 * shown, and pressing a button returns a script that calls the function named by onclickfunction
 * on self.parent. An info box has no cancel button and calls the function with no argument. A
 * question box passes 'false' for cancel and 'true' for OK, and a name such as alert(1) never
 * reaches the script.
 */
using System.Collections.Generic;
using Xunit;

namespace BRADAVAN.Tests
{
    [Collection("site")]
    public class MessageBoxTests
    {
        [Fact]
        public void InformationOkCallsTheOpenersFunction()
        {
            var browser = new Browser();
            Assert.Contains("Merhaba", browser.Get("MessageBox.aspx?message=Merhaba&type=info&onclickfunction=cb"));
            Assert.DoesNotContain("btnCalcel", browser.Page);
            Assert.Contains("self.parent.cb();", browser.Post(new Dictionary<string, string> { { "btnOk", "Tamam" } }));
        }

        [Fact]
        public void QuestionAnswersTrueOrFalse()
        {
            var browser = new Browser();
            browser.Get("MessageBox.aspx?message=Merhaba&type=question&onclickfunction=cb");
            Assert.Contains("self.parent.cb('false');", browser.Post(new Dictionary<string, string> { { "btnCalcel", "İptal" } }));
            // The page is fetched again before the OK post because the cancel post left its
            // response script, not the form, as the current page.
            browser.Get("MessageBox.aspx?message=Merhaba&type=question&onclickfunction=cb");
            Assert.Contains("self.parent.cb('true');", browser.Post(new Dictionary<string, string> { { "btnOk", "Tamam" } }));
        }

        [Fact]
        public void AFunctionNameOutsideThePatternIsNeverWritten()
        {
            var browser = new Browser();
            browser.Get("MessageBox.aspx?message=Merhaba&type=info&onclickfunction=alert(1)");
            Assert.DoesNotContain("self.parent.alert", browser.Post(new Dictionary<string, string> { { "btnOk", "Tamam" } }));
        }

        [Fact]
        public void OpenMessageBoxShowsTheChoice()
        {
            var browser = new Browser();
            browser.Get("Samples/OpenMessageBox.aspx");
            Assert.Contains("Tamam seçmişsin", browser.Post(new Dictionary<string, string> { { "hdnTrueFalse", "5" } }, "Button2"));
        }
    }
}
