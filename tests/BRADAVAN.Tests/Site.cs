/*
 * Runs the web site for end-to-end tests and gives the tests an HTTP client that behaves like a
 * form-posting browser. SiteFixture copies the web root to a temporary folder and points its
 * web.config at the chosen SQL port and mail folder. It then starts run.sh with its ports in the
 * environment and polls Default.aspx until the site answers. Browser keeps the cookies and the
 * current page, and Post rebuilds the page's form from its HTML, so each postback carries the
 * fields a browser would send.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace BRADAVAN.Tests
{
    /// <summary>Starts the site as run.sh does, on ports of its own, from a copy of the web root whose web.config points at them.</summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// Chosen once per test process, when the class is first used, so every default fixture and
        /// every Browser built without a url share this address.
        /// </summary>
        public static readonly int WebPort = FreePort(), SqlPort = FreePort();
        public static readonly string Url = "http://127.0.0.1:" + WebPort + "/";
        private readonly Process run;

        /// <summary>
        /// Binding to port 0 lets the operating system pick an unused loopback port, and the
        /// listener is stopped at once so the site can bind that port next.
        /// </summary>
        internal static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public SiteFixture() : this(WebPort, SqlPort, "/tmp/rentero-mail") { }

        /// <summary>A site on the given ports, whose mail goes into <paramref name="mailFolder"/>.</summary>
        protected SiteFixture(int webPort, int sqlPort, string mailFolder)
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string temp = Path.Combine(Path.GetTempPath(), "rentero-test-" + Guid.NewGuid().ToString("N"));
            string site = Path.Combine(temp, "site");
            Directory.CreateDirectory(temp);
            // The site folder does not exist yet, so cp -r creates it as a copy of src instead of
            // nesting src inside it.
            Process.Start("cp", "-r \"" + Path.Combine(root, "007_BRADAVANRENTEROManagerUI/src") + "\" \"" + site + "\"").WaitForExit();
            string config = Path.Combine(site, "web.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1,14330", "127.0.0.1," + sqlPort).Replace("/tmp/rentero-mail", mailFolder));
            var start = new ProcessStartInfo("bash", "\"" + Path.Combine(root, "run.sh") + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["NO_BUILD"] = "1";
            start.EnvironmentVariables["WEB_PORT"] = webPort.ToString();
            start.EnvironmentVariables["FCGI_PORT"] = FreePort().ToString();
            start.EnvironmentVariables["SQL_PORT"] = sqlPort.ToString();
            start.EnvironmentVariables["SITE"] = site;
            start.EnvironmentVariables["RUN_DIR"] = Path.Combine(temp, "run");
            run = Process.Start(start);
            // Polls up to 240 times with 500 ms between tries, about two minutes plus request
            // time. A request that fails while the site is still starting is swallowed and
            // retried.
            for (int i = 0; i < 240; i++)
            {
                // A new Browser gets the explicit url because a subclass may pass a port other
                // than the static WebPort.
                try { if (new Browser("http://127.0.0.1:" + webPort + "/").Get("Default.aspx").Contains("form1")) return; }
                catch (Exception) { }
                Thread.Sleep(500);
            }
            // Stops the half-started processes before failing, because a fixture whose constructor
            // throws is never disposed.
            Dispose();
            throw new Exception("the site did not start");
        }

        public void Dispose()
        {
            // run is the bash process. pkill -P sends TERM to its child processes, and bash itself
            // gets ten seconds to exit before it is killed.
            Process.Start("pkill", "-TERM -P " + run.Id).WaitForExit();
            if (!run.WaitForExit(10000)) run.Kill();
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>A user's browser: keeps cookies, and posts a page's form back with its current values.</summary>
    public class Browser
    {
        internal readonly HttpClient client;
        public string Page { get; private set; }
        public string Path { get; private set; }
        /// <summary>The headers of the last posted form's answer (a download's Content-Disposition).</summary>
        public HttpContentHeaders Headers { get; private set; }

        /// <summary>A browser signed in through LoginForm on the host page.</summary>
        public static Browser SignedIn(string user, string password = "Rentero.2009", string url = null)
        {
            var browser = new Browser(url);
            browser.Get("_layouts/Host.aspx?control=WebUserControls/LoginForm.ascx");
            browser.Post(new Dictionary<string, string> { { "LoginForm$txtUsername", user }, { "LoginForm$txtPassword", password }, { "LoginForm$btnLogin", "Giriş" } });
            return browser;
        }

        public Browser(string url = null)
        {
            // The cookie container holds the session cookie between requests, which is what keeps
            // a signed-in browser signed in.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(url ?? SiteFixture.Url), Timeout = TimeSpan.FromMinutes(3) };
        }

        public string Get(string path)
        {
            Path = path;
            return Page = client.GetStringAsync(path).Result;
        }

        /// <summary>Posts the form of the last page: its fields as the page holds them, changed by <paramref name="fields"/>.</summary>
        public string Post(IDictionary<string, string> fields, string eventTarget = "", string eventArgument = "")
        {
            var values = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Page, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string type = Attribute(input.Value, "type") ?? "text", name = Attribute(input.Value, "name");
                // Buttons are skipped, so only the button named in fields counts as clicked, as in
                // a real browser.
                if (name == null || type == "submit" || type == "button" || type == "image") continue;
                // An unchecked box sends nothing. Whether a box is checked is a plain substring
                // search over the whole tag.
                if ((type == "checkbox" || type == "radio") && !input.Value.Contains("checked")) continue;
                values[name] = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match select in Regex.Matches(Page, @"<select\b[^>]*name=""([^""]*)""[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // The option sent is the first one whose tag has selected before value. If there
                // is none, the first option with a value is sent, as a browser does.
                Match option = Regex.Match(select.Groups[2].Value, @"<option[^>]*selected[^>]*value=""([^""]*)""");
                if (!option.Success) option = Regex.Match(select.Groups[2].Value, @"<option[^>]*value=""([^""]*)""");
                if (option.Success) values[WebUtility.HtmlDecode(select.Groups[1].Value)] = WebUtility.HtmlDecode(option.Groups[1].Value);
            }
            foreach (Match area in Regex.Matches(Page, @"<textarea\b[^>]*name=""([^""]*)""[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                values[WebUtility.HtmlDecode(area.Groups[1].Value)] = WebUtility.HtmlDecode(area.Groups[2].Value).TrimStart('\r', '\n');
            // These are set before the caller's fields so a test can still override them.
            // eventTarget names the control behind a __doPostBack link.
            values["__EVENTTARGET"] = eventTarget;
            values["__EVENTARGUMENT"] = eventArgument;
            foreach (var field in fields) values[field.Key] = field.Value;
            string action = WebUtility.HtmlDecode(Regex.Match(Page, @"<form[^>]*action=""([^""]*)""").Groups[1].Value);
            // The action is resolved against the current page. For example, Path
            // _layouts/Host.aspx?control=A with action ./Host.aspx?control=B gives
            // /_layouts/Host.aspx?control=B.
            var target = new Uri(new Uri(client.BaseAddress, Path), action);
            Path = target.PathAndQuery.TrimStart('/');
            var response = client.PostAsync(target, new FormUrlEncodedContent(values)).Result;
            // The handler follows redirects, so the final request URI becomes the new Path.
            Path = response.RequestMessage.RequestUri.PathAndQuery.TrimStart('/');
            Headers = response.Content.Headers;
            return Page = response.Content.ReadAsStringAsync().Result;
        }

        private static string Attribute(string tag, string name)
        {
            Match m = Regex.Match(tag, @"\b" + name + @"=""([^""]*)""", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }
}
