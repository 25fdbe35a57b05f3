/*
 * Each test opens a page with Get before it clicks or posts, because every post is built from the
 * Html and Path the last response left behind and goes to that page's form action. Tag, Attribute
 * and NameOf read controls out of that Html by regex, and Form gathers the values a browser would
 * send. Click, PostBack, Link and Upload add the event fields, then Post and Send carry the
 * request out; Send fails the test unless the final answer is 200. Rows and SitePath read the
 * site's database and folders so tests can check what was written. The assembly attribute runs the
 * tests one at a time, since they share one running site and its data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELROLIN.Tests
{
    /// <summary>
    /// Drives the running site as a browser would: keeps the session cookie, posts the form back
    /// with its hidden state and inputs, names the button clicked or the postback target, and
    /// follows redirects. Controls are named by their ID; the helper finds their form names.
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// The site under test, overridable through SITE_URL; Root, through SITE_ROOT, is where the
        /// site's files and database lie on disk.
        /// </summary>
        public static readonly string Site = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
        public static readonly string Root = Environment.GetEnvironmentVariable("SITE_ROOT") ?? "../src";

        /// <summary>
        /// Each Browser has its own client and cookie container, so two Browser objects hold two
        /// separate sessions.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        { BaseAddress = new Uri(Site) };

        public string Html { get; private set; }
        public string Path { get; private set; }

        /// <summary>The same page in a browser whose session has expired: it posts back without the cookie.</summary>
        public Browser WithoutSession()
        {
            // The copy gets a new client with an empty cookie jar but keeps the same Html and
            // Path, so its next post carries the page's hidden state without the session cookie.
            return new Browser { Html = Html, Path = Path };
        }

        public Browser Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, path));
        }

        /// <summary>Clicks the submit button with this ID, after typing the given values.</summary>
        public Browser Click(string buttonId, params (string id, string value)[] values)
        {
            Dictionary<string, string> form = Form(values);
            string tag = Tag(buttonId), name = NameOf(buttonId);
            // An image input is posted as name.x and name.y coordinates rather than a value, as
            // browsers do; other buttons post their value under their name.
            if (Attribute(tag, "type") == "image")
            {
                form[name + ".x"] = "1";
                form[name + ".y"] = "1";
            }
            else form[name] = Attribute(tag, "value");
            // There is no file, so Post sends an ordinary form-encoded body.
            return Post(form, null);
        }

        /// <summary>Raises a postback as a link, grid command or AutoPostBack control does.</summary>
        public Browser PostBack(string targetId, string argument, params (string id, string value)[] values)
        {
            Dictionary<string, string> form = Form(values);
            // A target that already holds '$' is taken as a form name, which is what Link passes
            // from __doPostBack; anything else is an ID to resolve.
            form["__EVENTTARGET"] = targetId.Contains('$') ? targetId : NameOf(targetId);
            form["__EVENTARGUMENT"] = argument;
            return Post(form, null);
        }

        /// <summary>Clicks the first link with this text whose postback target contains target.</summary>
        public Browser Link(string target, string text)
        {
            // Finds anchors whose markup calls __doPostBack with single quotes, plain or encoded
            // as &#39;, and captures the target, the argument and the link text. A link whose text
            // holds a tag never matches.
            foreach (Match m in Regex.Matches(Html, @"<a[^>]*__doPostBack\((?:'|&#39;)([^'&]*)(?:'|&#39;),(?:'|&#39;)([^'&]*)(?:'|&#39;)\)[^>]*>([^<]*)</a>"))
            {
                if (m.Groups[1].Value.Contains(target) && WebUtility.HtmlDecode(m.Groups[3].Value) == text)
                    return PostBack(m.Groups[1].Value, m.Groups[2].Value);
            }
            throw new InvalidOperationException("no link '" + text + "' on " + target + " in " + Path);
        }

        /// <summary>Chooses a file in an upload control: the page posts it at once.</summary>
        public Browser Upload(string uploadId, string fileName, string content)
        {
            // Posts the file with the current form fields and no button or event target, the way
            // the control posts a chosen file.
            return Post(Form(), (NameOf(uploadId), fileName, content));
        }

        public string Value(string id)
        {
            return WebUtility.HtmlDecode(Attribute(Tag(id), "value") ?? "");
        }

        public string Text(string id)
        {
            // Matches only an element whose id ends in an underscore followed by this ID, and
            // reads the text up to the first following tag.
            Match m = Regex.Match(Html, "id=\"[^\"]*_" + id + "\"[^>]*>([^<]*)<");
            Assert.True(m.Success, id + " not on " + Path);
            return WebUtility.HtmlDecode(m.Groups[1].Value);
        }

        public string Tag(string id)
        {
            // Returns the first opening tag whose id is this ID. The ID may follow a container
            // prefix ending in an underscore and may be followed by an underscore and digits.
            Match m = Regex.Match(Html, "<(input|select|textarea|div|a|table|span)[^>]*id=\"([^\"]*_)?" + id + "(_\\d+)?\"[^>]*>");
            Assert.True(m.Success, id + " not on " + Path);
            return m.Value;
        }

        public List<string> Alerts()
        {
            // Collects the text of every alert('...') in the page, including script registered by
            // the last postback.
            return Regex.Matches(Html, @"alert\('([^']*)'\)").Select(m => m.Groups[1].Value).ToList();
        }

        private string NameOf(string id)
        {
            string tag = Tag(id);
            // Elements with no name attribute, such as a grid table, get their postback name from
            // the id; for example, MainContent_GVCustomers becomes MainContent$GVCustomers.
            return Attribute(tag, "name") ?? Attribute(tag, "id").Replace('_', '$');
        }

        private static string Attribute(string tag, string name)
        {
            // The whitespace before the name keeps "value" from matching inside a longer attribute
            // name. Only double-quoted values are read, and a missing attribute gives null.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        private Dictionary<string, string> Form(params (string id, string value)[] values)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string type = Attribute(m.Value, "type") ?? "text";
                string name = Attribute(m.Value, "name");
                // Leaves out what a browser would not post: nameless or disabled inputs, and
                // buttons, images and files. The value of a button or file is added only for the
                // one clicked or uploaded.
                if (name == null || m.Value.Contains("disabled=") || new[] { "submit", "image", "file", "button" }.Contains(type)) continue;
                // Unchecked boxes and radios are not posted at all.
                if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked=")) continue;
                form[name] = Attribute(m.Value, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(Html, "<select[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // A select posts the option marked selected, else its first option, else an empty
                // string.
                Match option = Regex.Match(m.Groups[1].Value, "<option[^>]*selected=[^>]*>");
                if (!option.Success) option = Regex.Match(m.Groups[1].Value, "<option[^>]*>");
                form[Attribute(m.Value, "name")] = option.Success ? Attribute(option.Value, "value") : "";
            }
            foreach (Match m in Regex.Matches(Html, "<textarea[^>]*>([^<]*)</textarea>"))
            {
                form[Attribute(m.Value, "name")] = WebUtility.HtmlDecode(m.Groups[1].Value);
            }
            // Cleared here so an earlier event never carries over; PostBack sets them after this
            // call.
            form["__EVENTTARGET"] = "";
            form["__EVENTARGUMENT"] = "";
            // Typed values are applied last, so they replace whatever the page held for the same
            // control.
            foreach (var (id, value) in values) form[NameOf(id)] = value;
            return form;
        }

        private Browser Post(Dictionary<string, string> form, (string name, string fileName, string content)? file)
        {
            string action = Attribute(Regex.Match(Html, "<form[^>]*>").Value, "action");
            // The action is resolved against the current page, so a relative action such as
            // ./Page.aspx posts to the same folder.
            Uri target = new Uri(new Uri(Site + Path), action);
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, target);
            if (file == null)
            {
                request.Content = new FormUrlEncodedContent(form);
            }
            else
            {
                MultipartFormDataContent content = new MultipartFormDataContent();
                foreach (var field in form) content.Add(new StringContent(field.Value), field.Key);
                // The file content is sent as UTF-8 bytes under the upload control's name, with
                // the given file name.
                content.Add(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(file.Value.content)), file.Value.name, file.Value.fileName);
                request.Content = content;
            }
            return Send(request);
        }

        private Browser Send(HttpRequestMessage request)
        {
            // Blocks until the answer arrives. Redirects are followed, so RequestMessage holds the
            // final address and Path becomes the page redirected to.
            HttpResponseMessage response = client.SendAsync(request).Result;
            Path = response.RequestMessage.RequestUri.AbsolutePath;
            Html = response.Content.ReadAsStringAsync().Result;
            // The failure message carries the whole body, so a server error page shows in the test
            // output.
            Assert.True(response.StatusCode == HttpStatusCode.OK, Path + " answered " + response.StatusCode + ":\n" + Html);
            return this;
        }

        public static string SitePath(string relative)
        {
            return System.IO.Path.Combine(Root, relative);
        }

        /// <summary>Counts the rows of a table in the site's database whose column holds this value.</summary>
        public static long Rows(string table, string column, string value)
        {
            // Opens the site's SQLite file read-only, so counting never changes the data the site
            // uses.
            using (SqliteConnection con = new SqliteConnection("Data Source=" + SitePath("App_Data/JALSAVIK.db") + ";Mode=ReadOnly"))
            {
                con.Open();
                SqliteCommand cmd = con.CreateCommand();
                cmd.CommandText = "SELECT COUNT(*) FROM " + table + " WHERE " + column + " = @value";
                cmd.Parameters.AddWithValue("@value", value);
                // SQLite returns COUNT(*) as a 64-bit integer, hence the cast to long.
                return (long)cmd.ExecuteScalar();
            }
        }
    }
}
