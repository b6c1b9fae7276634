using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace outlook2jira.RemoteClient
{
    /// <summary>
    /// Talks to Jira's REST API v2 with Basic auth: "user:password" as UTF-8 in Base64. On Jira
    /// Cloud the API token takes the password's place.
    /// </summary>
    public class JiraRestClient : IJiraRemoteClient
    {
        private const string API = "/rest/api/2/";
        private readonly string jiraUrl;
        private readonly string username;
        private readonly string password;

        /// <summary>
        /// Signs in with the saved settings.
        /// </summary>
        public JiraRestClient()
        {
            StorageItemHandler userProperties = StorageItemHandler.Instance;
            jiraUrl = userProperties.getJiraUrl();
            username = userProperties.getJiraUsername();
            password = userProperties.isJiraCloud() ? userProperties.getJiraApiToken() : userProperties.getJiraPassword();
        }

        /// <summary>
        /// The connection test against a URL that isn't saved yet: the credentials come with each
        /// call.
        /// </summary>
        public JiraRestClient(bool testConnection, string url)
        {
            jiraUrl = url;
        }

        public JiraUser GetUser(string username, string password, string url)
        {
            return JsonConvert.DeserializeObject<JiraUser>(Send("GET", url, "myself", username, password, null, null));
        }

        public ServerInfo GetServerInfo(string username, string password, string url)
        {
            return JsonConvert.DeserializeObject<ServerInfo>(Send("GET", url, "serverInfo", username, password, null, null));
        }

        public CreateMeta GetCreateIssueMetaData()
        {
            return JsonConvert.DeserializeObject<CreateMeta>(Send("GET", jiraUrl, "issue/createmeta", username, password, null, null));
        }

        public string getRawResponseCreateMeta(string projectId, string issueTypeId)
        {
            string query = "issue/createmeta?projectIds=" + Uri.EscapeDataString(projectId) + "&issuetypeIds=" + Uri.EscapeDataString(issueTypeId)
                + "&expand=projects.issuetypes.fields";
            return Send("GET", jiraUrl, query, username, password, null, null);
        }

        public JiraIssue CreateIssue(string projectId, string issueTypeId, IssueFields fields)
        {
            JObject issueFields = new JObject();
            issueFields["project"] = new JObject(new JProperty("id", projectId));
            issueFields["issuetype"] = new JObject(new JProperty("id", issueTypeId));
            issueFields["summary"] = fields.Summary;
            issueFields["description"] = fields.Description;
            if (fields.Assignee != null)
            {
                issueFields["assignee"] = new JObject(new JProperty("name", fields.Assignee.Name));
            }
            foreach (CustomField customField in fields.CustomField)
            {
                issueFields[customField.Id] = customField.Value;
            }
            byte[] body = Encoding.UTF8.GetBytes(new JObject(new JProperty("fields", issueFields)).ToString(Formatting.None));
            return JsonConvert.DeserializeObject<JiraIssue>(Send("POST", jiraUrl, "issue", username, password, "application/json", body));
        }

        public void AddAttachment(string issueKey, string filePath)
        {
            string boundary = "----o2j" + Guid.NewGuid().ToString("N");
            using (MemoryStream body = new MemoryStream())
            {
                byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\""
                    + Path.GetFileName(filePath) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                byte[] file = File.ReadAllBytes(filePath);
                byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                body.Write(head, 0, head.Length);
                body.Write(file, 0, file.Length);
                body.Write(tail, 0, tail.Length);
                Send("POST", jiraUrl, "issue/" + Uri.EscapeDataString(issueKey) + "/attachments", username, password,
                    "multipart/form-data; boundary=" + boundary, body.ToArray());
            }
        }

        /// <summary>
        /// Sends the request and returns the answer's text. An error answer raises
        /// O2JJiraRestException with Jira's messages.
        /// </summary>
        private string Send(string method, string url, string path, string user, string pass, string contentType, byte[] body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url.TrimEnd('/') + API + path);
            request.Method = method;
            request.Accept = "application/json";
            request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + pass));
            if (body != null)
            {
                // Jira refuses uploads without this header (XSRF check); other requests ignore it.
                request.Headers["X-Atlassian-Token"] = "no-check";
                request.ContentType = contentType;
                request.ContentLength = body.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(body, 0, body.Length);
                }
            }
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return ReadText(response);
                }
            }
            catch (WebException e) when (e.Response is HttpWebResponse)
            {
                using (HttpWebResponse response = (HttpWebResponse)e.Response)
                {
                    throw new O2JJiraRestException(GetErrorMessage(ReadText(response), response));
                }
            }
        }

        private static string ReadText(HttpWebResponse response)
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Jira's errorMessages and the messages of its field errors; the HTTP status when the
        /// answer holds none.
        /// </summary>
        private static string GetErrorMessage(string text, HttpWebResponse response)
        {
            string message = "";
            try
            {
                JObject error = JObject.Parse(text);
                message = string.Join(" ", (error["errorMessages"] ?? new JArray()).Values<string>()
                    .Concat(((error["errors"] as JObject) ?? new JObject()).Properties().Select(p => p.Value.ToString())));
            }
            catch (JsonException)
            {
                // Not JSON, e.g. a proxy's page: the status tells.
            }
            return string.IsNullOrEmpty(message) ? (int)response.StatusCode + " " + response.StatusDescription : message;
        }
    }
}
