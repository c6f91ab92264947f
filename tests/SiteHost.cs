/*
 * Hosts a copy of the src folder as an ASP.NET application in its own application domain and
 * drives it with in-memory requests. Site copies the files and the test assembly, then
 * ApplicationHost creates a Host inside the new domain; xUnit builds one Site for the whole Site
 * collection and disposes of it afterwards. Browser turns clicks into form posts and sends them
 * through Host.Request. Its WorkerRequest gathers the status, Location, session cookie and body
 * into a Reply. Host also rebuilds the database, grants licence features and runs SQL or facade
 * calls in that domain.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using Jalsano.TDS.BusinessLayer.Facade;
using Xunit;

namespace Jalsano.Tests
{
    /// <summary>
    /// A copy of the site in a temporary folder, hosted in its own ASP.NET application domain
    /// </summary>
    public class Site : IDisposable
    {
        /// <summary>
        /// A new GUID in 32-digit form gives each Site its own folder.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
        public readonly Host Host;

        public Site()
        {
            // src is found four levels above the test assembly's base directory, so this depends
            // on where the build places its output.
            string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src"));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // The part after the source prefix starts with a separator, so appending it to
                // Folder keeps the same relative layout.
                string target = Folder + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // CreateApplicationHost loads the Host type inside the new domain from the site's bin
            // folder, so the test assembly must be copied there first.
            File.Copy(typeof(Site).Assembly.Location, Path.Combine(Folder, "bin", Path.GetFileName(typeof(Site).Assembly.Location)), true);
            Host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", Folder);
        }

        public void Dispose()
        {
            // Removes the copy and everything in it, including the database under App_Data.
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Every class marked [Collection("Site")] receives this one Site. xUnit runs a collection's
    /// tests one after another, so no two tests use the shared database at once.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }

    /// <summary>
    /// One user's session with the site: posts the last page's form back as a browser does
    /// </summary>
    public class Browser
    {
        private const string Page = "e-returnAcknowledgementNumberF15GH.aspx";
        private readonly Host host;
        /// <summary>
        /// Holds the session cookie, so later requests reuse the same ASP.NET session.
        /// </summary>
        private string cookie;
        /// <summary>
        /// Click and Input read the last reply, so Open must run before them.
        /// </summary>
        public Reply Last;

        public Browser(Host host)
        {
            this.host = host;
        }

        public Reply Open()
        {
            return Send(null);
        }

        /// <summary>
        /// Clicks a button, radio or link of the last page, after setting fields (id, value, ...)
        /// </summary>
        public Reply Click(string control, params string[] fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Posts inputs as a browser does: disabled inputs, submit buttons and unchecked radios
            // are left out, while hidden fields such as the view state go back unchanged. An input
            // without a type attribute reads as type "" and is posted.
            foreach (Match input in Regex.Matches(Last.Body, "<input [^>]*>"))
            {
                string type = Attribute(input.Value, "type");
                if (!input.Value.Contains("disabled=") && type != "submit" && (type != "radio" || input.Value.Contains("checked=")))
                {
                    form[Attribute(input.Value, "name")] = Attribute(input.Value, "value");
                }
            }
            for (int index = 0; index < fields.Length; index += 2)
            {
                // Each id maps to the one posted name ending in $id, such as ctl00$...$txtQ1AckNo.
                // Single throws when none or several match, which includes naming a disabled
                // input.
                form[form.Keys.Single(name => name.EndsWith("$" + fields[index]))] = fields[index + 1];
            }
            // \b stops an id from matching the start of a longer id.
            string target = Regex.Match(Last.Body, @"ctl00\$[\w$]*\$" + Regex.Escape(control) + "\\b").Value;
            if (Input(control).Contains("type=\"submit\""))
            {
                // A submit button is posted by its name and value; anything else is named in
                // __EVENTTARGET, as a postback script would do.
                form[target] = Attribute(Input(control), "value");
            }
            else
            {
                form["__EVENTTARGET"] = target;
            }
            // Keys and values are URL-encoded and joined with & to form an
            // application/x-www-form-urlencoded body.
            return Send(string.Join("&", form.Select(field => HttpUtility.UrlEncode(field.Key) + "=" + HttpUtility.UrlEncode(field.Value))));
        }

        /// <summary>
        /// The input tag of a control of the last page, or "" when it is not shown
        /// </summary>
        public string Input(string id)
        {
            // Matches the first input whose name ends in $id.
            return Regex.Match(Last.Body, "<input [^>]*name=\"[^\"]*\\$" + Regex.Escape(id) + "\"[^>]*>").Value;
        }

        private static string Attribute(string tag, string name)
        {
            // The leading space keeps the name from matching the end of another attribute's name.
            // A missing attribute gives "", and entities such as &amp; are decoded.
            return HttpUtility.HtmlDecode(Regex.Match(tag, " " + name + "=\"([^\"]*)\"").Groups[1].Value);
        }

        private Reply Send(string form)
        {
            Last = host.Request(Page, cookie, form);
            // A reply without Set-Cookie keeps the earlier cookie.
            cookie = Last.Cookie ?? cookie;
            return Last;
        }
    }

    /// <summary>
    /// What a request gave back
    /// </summary>
    [Serializable]
    public class Reply
    {
        /// <summary>
        /// Reply is serializable, so it is copied back across the domain boundary rather than
        /// passed as a proxy.
        /// </summary>
        public int Status;
        public string Location;
        public string Cookie;
        public string Body = "";
    }

    /// <summary>
    /// Runs inside the site's application domain
    /// </summary>
    public class Host : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            // A null lease keeps the Host proxy alive for the whole run instead of letting
            // remoting drop it after it sits idle.
            return null;
        }

        /// <summary>
        /// Makes a fresh database from the schema and grants the page's features, or none
        /// </summary>
        public void Reset(bool granted)
        {
            // File.Delete does nothing when the file is missing, so the first Reset needs no
            // existing database.
            File.Delete(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "Jalsano.db"));
            Sql(File.ReadAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "Schema.sql")));
            // ApplicationHelper.Current lives in the site's domain, so these grants for year 2016
            // last across requests until the next Reset.
            foreach (WebLicense.Access access in Enum.GetValues(typeof(WebLicense.Access)))
            {
                ApplicationHelper.Current.License.Features[2016].AccessControls[access] = granted;
            }
        }

        /// <summary>
        /// Runs SQL on the site's database; values bind to @p0, @p1, ...
        /// </summary>
        public object Sql(string sql, params object[] values)
        {
            DataTable table = DataAccess.GetDataTable(sql, values);
            // Gives the first cell of the first row, or null when there is none, as after a plain
            // INSERT or DELETE.
            return table.Rows.Count > 0 ? table.Rows[0][0] : null;
        }

        public object Run(Func<object> call)
        {
            // The delegate runs here, inside the site's domain, so DataAccess sees the site's
            // configuration.
            return call();
        }

        public Reply Request(string page, string cookie, string form)
        {
            StringWriter output = new StringWriter();
            WorkerRequest request = new WorkerRequest(page, output, cookie, form);
            // ProcessRequest can finish the request on another thread, so the reply is read only
            // after EndOfRequest signals Done.
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne();
            request.Reply.Body = output.ToString();
            return request.Reply;
        }

        private class WorkerRequest : SimpleWorkerRequest
        {
            public readonly Reply Reply = new Reply();
            public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);
            private readonly string cookie;
            private readonly byte[] body;

            public WorkerRequest(string page, TextWriter output, string cookie, string form) : base(page, "", output)
            {
                this.cookie = cookie;
                // No form means a GET, as Open sends; otherwise the form is posted as UTF-8 bytes,
                // with an empty query string in either case.
                body = form == null ? null : Encoding.UTF8.GetBytes(form);
            }

            public override string GetHttpVerbName()
            {
                return body == null ? "GET" : "POST";
            }

            public override string GetKnownRequestHeader(int index)
            {
                // Supplies the cookie and, for a post, the content type and byte length that
                // ASP.NET needs to read the form.
                switch (index)
                {
                    case HeaderCookie:
                        return cookie;
                    case HeaderContentType:
                        return body == null ? null : "application/x-www-form-urlencoded";
                    case HeaderContentLength:
                        return body == null ? null : body.Length.ToString();
                }
                return base.GetKnownRequestHeader(index);
            }

            public override byte[] GetPreloadedEntityBody()
            {
                return body;
            }

            /// <summary>
            /// GetPreloadedEntityBody hands over the whole body at once.
            /// </summary>
            public override bool IsEntireEntityBodyIsPreloaded()
            {
                return true;
            }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Reply.Status = statusCode;
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                // Known headers go through the same handler by name, so Location and Set-Cookie
                // are caught however ASP.NET sends them.
                SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
            }

            public override void SendUnknownResponseHeader(string name, string value)
            {
                if (name == "Location")
                {
                    Reply.Location = value;
                }
                else if (name == "Set-Cookie")
                {
                    // Keeps only the name=value part before the first ;, dropping attributes such
                    // as path, because that is the form a Cookie request header takes.
                    Reply.Cookie = value.Split(';')[0];
                }
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                // Releases Request, which is waiting on Done.
                Done.Set();
            }
        }
    }
}
