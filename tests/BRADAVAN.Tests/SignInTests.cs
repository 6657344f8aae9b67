/*
 * Drives the sign-in form over HTTP against the site shared by the "site" collection. A browser
 * signs in as the director account with a right or a wrong password. The welcome screen's text
 * then shows whether the session cookie left it signed in.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace BRADAVAN.Tests
{
    [Collection("site")]
    public class SignInTests
    {
        private const string Welcome = "_layouts/Host.aspx?control=WebUserControls/WelcomeScreen.ascx";

        private static string SignIn(Browser browser, string password)
        {
            // Posts the form of whatever page the browser loaded last, so the caller must first
            // load a page that holds the login form.
            return browser.Post(new Dictionary<string, string> { { "LoginForm$txtUsername", "yonetici" }, { "LoginForm$txtPassword", password }, { "LoginForm$btnLogin", "Giriş" } });
        }

        [Fact]
        public void TheRightPasswordSignsInAndTheWelcomeScreenGreetsTheUser()
        {
            var browser = new Browser();
            Assert.Contains("giriş yapınız", browser.Get(Welcome));
            browser.Get(WebUtility.HtmlDecode(Regex.Match(browser.Page, @"href=""([^""]*LoginForm\.ascx[^""]*)""").Groups[1].Value));
            Assert.Contains("Hoş geldiniz, yonetici.", SignIn(browser, "Rentero.2009"));
        }

        [Fact]
        public void AWrongPasswordLeavesTheUserSignedOut()
        {
            var browser = new Browser();
            browser.Get("_layouts/Host.aspx?control=WebUserControls/LoginForm.ascx");
            Assert.Contains("LoginForm$txtPassword", SignIn(browser, "yanlis"));
            Assert.Contains("giriş yapınız", browser.Get(Welcome));
        }
    }
}
