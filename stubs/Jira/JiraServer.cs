// Stand-in for a Jira server, for the outlook2jira add-in's tests and manual tries. It is not Jira itself.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Jira
{
    /// <summary>
    /// Serves the few Jira REST API v2 endpoints the add-in calls, from the users and projects in a
    /// JSON data file. Created issues are kept in memory, attachments in a folder beside the data file.
    /// </summary>
    public class JiraServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly JObject data;
        private readonly ConcurrentDictionary<string, JObject> issues = new ConcurrentDictionary<string, JObject>();
        private readonly Dictionary<string, int> issueCounts = new Dictionary<string, int>();
        private int issueIds = 10000;

        public JiraServer(string prefix, string dataFile)
        {
            listener.Prefixes.Add(prefix);
            data = JObject.Parse(File.ReadAllText(dataFile));
            AttachmentFolder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataFile)), "attachments");
        }

        /// <summary>
        /// Issue key -> the "fields" object exactly as received.
        /// </summary>
        public IDictionary<string, JObject> Issues
        {
            get { return issues; }
        }

        public string AttachmentFolder { get; private set; }

        public void Start()
        {
            listener.Start();
            var thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // the listener was stopped
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            try
            {
                // Every endpoint here, serverInfo included, answers 401 without valid Basic
                // credentials. Jira also serves serverInfo to callers who have not signed in.
                var user = SignedInUser(request);
                if (user == null)
                {
                    Send(context, 401, Errors("You are not authenticated. Authentication required to perform this operation."));
                    return;
                }
                string path = request.Url.AbsolutePath.TrimEnd('/');
                var attachments = Regex.Match(path, "^/rest/api/2/issue/([^/]+)/attachments$");
                if (request.HttpMethod == "GET" && path == "/rest/api/2/serverInfo")
                {
                    Send(context, 200, data["serverInfo"]);
                }
                else if (request.HttpMethod == "GET" && path == "/rest/api/2/myself")
                {
                    Send(context, 200, new JObject(
                        new JProperty("name", user["name"]),
                        new JProperty("displayName", user["displayName"]),
                        new JProperty("emailAddress", user["emailAddress"])));
                }
                else if (request.HttpMethod == "GET" && path == "/rest/api/2/issue/createmeta")
                {
                    Send(context, 200, CreateMeta(request));
                }
                else if (request.HttpMethod == "POST" && path == "/rest/api/2/issue")
                {
                    CreateIssue(context);
                }
                else if (request.HttpMethod == "POST" && attachments.Success)
                {
                    AddAttachments(context, attachments.Groups[1].Value);
                }
                else
                {
                    Send(context, 404, Errors("Not found: " + request.HttpMethod + " " + request.Url.AbsolutePath));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error for " + request.HttpMethod + " " + request.Url + ": " + e.Message);
                // Answer if the client still listens; an exception escaping here would end the process.
                try
                {
                    Send(context, e is JsonException ? 400 : 500, Errors(e.Message));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The user of the Basic auth header: name and password, or email address and API token.
        /// </summary>
        private JObject SignedInUser(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            string credentials;
            try
            {
                credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return null;
            }
            int colon = credentials.IndexOf(':');
            if (colon < 0)
            {
                return null;
            }
            string login = credentials.Substring(0, colon);
            string secret = credentials.Substring(colon + 1);
            return data["users"].Cast<JObject>().FirstOrDefault(u =>
                (login == (string)u["name"] && secret == (string)u["password"] && u["password"] != null)
                || (login == (string)u["emailAddress"] && secret == (string)u["apiToken"] && u["apiToken"] != null));
        }

        private JObject CreateMeta(HttpListenerRequest request)
        {
            var projectIds = request.QueryString["projectIds"]?.Split(',');
            var issueTypeIds = request.QueryString["issuetypeIds"]?.Split(',');
            bool withFields = (request.QueryString["expand"] ?? "").Split(',').Contains("projects.issuetypes.fields");
            var projects = new JArray();
            foreach (var project in data["projects"].Where(p => projectIds == null || projectIds.Contains((string)p["id"])))
            {
                var issueTypes = new JArray();
                foreach (var issueType in project["issuetypes"].Where(t => issueTypeIds == null || issueTypeIds.Contains((string)t["id"])))
                {
                    var type = new JObject(
                        new JProperty("id", issueType["id"]),
                        new JProperty("name", issueType["name"]),
                        new JProperty("subtask", issueType["subtask"]));
                    if (withFields)
                    {
                        // Each field gets only its name here, while Jira's createmeta also gives
                        // the required flag, schema, operations and allowed values.
                        type["fields"] = new JObject(((JObject)issueType["fields"]).Properties()
                            .Select(f => new JProperty(f.Name, new JObject(new JProperty("name", f.Value)))));
                    }
                    issueTypes.Add(type);
                }
                projects.Add(new JObject(
                    new JProperty("id", project["id"]),
                    new JProperty("key", project["key"]),
                    new JProperty("name", project["name"]),
                    new JProperty("issuetypes", issueTypes)));
            }
            return new JObject(new JProperty("projects", projects));
        }

        private void CreateIssue(HttpListenerContext context)
        {
            // Date-like strings stay strings, as they were sent.
            var body = JsonConvert.DeserializeObject<JObject>(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd(),
                new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            var fields = body["fields"] as JObject ?? new JObject();
            var errors = new JObject();
            // Project and issue type are looked up only by id here, while Jira also accepts a
            // project key and an issue type name.
            var project = data["projects"].FirstOrDefault(p => (string)p["id"] == (string)fields["project"]?["id"]);
            var issueType = project?["issuetypes"].FirstOrDefault(t => (string)t["id"] == (string)fields["issuetype"]?["id"]);
            if (project == null)
            {
                errors["project"] = "valid project is required";
            }
            else if (issueType == null)
            {
                errors["issuetype"] = "valid issue type is required";
            }
            else
            {
                var summary = fields["summary"] as JValue;
                if (summary == null || string.IsNullOrWhiteSpace(summary.ToString()))
                {
                    errors["summary"] = "You must specify a summary of the issue.";
                }
                // Only the summary is checked as required here. Jira also rejects a request that
                // lacks any other field required for the issue type.
                foreach (var field in fields.Properties())
                {
                    if (field.Name != "project" && field.Name != "issuetype" && issueType["fields"][field.Name] == null)
                    {
                        errors[field.Name] = "Field '" + field.Name + "' cannot be set. It is not on the appropriate screen, or unknown.";
                    }
                }
            }
            if (errors.HasValues)
            {
                Send(context, 400, new JObject(new JProperty("errorMessages", new JArray()), new JProperty("errors", errors)));
                return;
            }
            string key;
            int id;
            lock (issueCounts)
            {
                string projectKey = (string)project["key"];
                issueCounts.TryGetValue(projectKey, out int count);
                issueCounts[projectKey] = count + 1;
                key = projectKey + "-" + (count + 1);
                id = ++issueIds;
            }
            issues[key] = fields;
            Console.WriteLine("Created " + key + ": " + fields.ToString(Formatting.None));
            string self = context.Request.Url.GetLeftPart(UriPartial.Authority) + "/rest/api/2/issue/" + id;
            Send(context, 201, new JObject(new JProperty("id", id.ToString()), new JProperty("key", key), new JProperty("self", self)));
        }

        private void AddAttachments(HttpListenerContext context, string issueKey)
        {
            if (context.Request.Headers["X-Atlassian-Token"] != "no-check")
            {
                Send(context, 403, Errors("XSRF check failed"));
                return;
            }
            // Only keys of issues created since this server started are known here. Jira also
            // accepts the numeric issue id in this path.
            if (!issues.ContainsKey(issueKey))
            {
                Send(context, 404, Errors("Issue Does Not Exist"));
                return;
            }
            // MimeKit reads the multipart/form-data body, its boundary taken from Content-Type.
            var body = MimeKit.MimeEntity.Load(MimeKit.ContentType.Parse(context.Request.ContentType), context.Request.InputStream) as MimeKit.Multipart;
            if (body == null)
            {
                Send(context, 400, Errors("Expected multipart/form-data."));
                return;
            }
            var folder = Path.Combine(AttachmentFolder, issueKey);
            Directory.CreateDirectory(folder);
            var result = new JArray();
            foreach (var part in body.OfType<MimeKit.MimePart>().Where(p => p.ContentDisposition?.Parameters["name"] == "file" && p.FileName != null))
            {
                string fileName = Path.GetFileName(part.FileName);
                string file = Path.Combine(folder, fileName);
                using (var stream = File.Create(file))
                {
                    part.Content.DecodeTo(stream);
                }
                long size = new FileInfo(file).Length;
                Console.WriteLine("Attached to " + issueKey + ": " + fileName + " (" + size + " bytes)");
                // Each entry holds only filename and size, where Jira returns a full attachment
                // object with id, self, author, created, mimeType and content.
                result.Add(new JObject(new JProperty("filename", fileName), new JProperty("size", size)));
            }
            Send(context, 200, result);
        }

        private static JObject Errors(string message)
        {
            return new JObject(new JProperty("errorMessages", new JArray(message)), new JProperty("errors", new JObject()));
        }

        private static void Send(HttpListenerContext context, int status, JToken body)
        {
            var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json;charset=UTF-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
