/*
 * Calls JiraRestClient against the Jira server that TestEnvironment runs: a connection check with
 * explicit credentials and URL, the createmeta listing, a cloud sign-in with an API token,
 * creating an issue and uploading a file, and the errors for a rejected request. The parameterless
 * client works from the stored settings, so those tests call SaveJiraSettings or the
 * StorageItemHandler setters first. Each test gets a new environment, disposed after it.
 */
using System.Collections.Generic;
using System.Linq;
using outlook2jira.RemoteClient;
using Xunit;

namespace outlook2jira.Tests
{
    public class RemoteClientTests : System.IDisposable
    {
        private readonly TestEnvironment environment = new TestEnvironment();

        public void Dispose()
        {
            environment.Dispose();
        }

        [Fact]
        public void ConnectionTestGivesUserAndServerInfoAndFailsForAWrongPassword()
        {
            // A trailing '/' as typed into the settings dialog
            IJiraRemoteClient remoteClient = new JiraRestClient(true, environment.JiraUrl + "/");

            // One sign-in uses name and password, the other email address and API token; both must
            // work against the same server.
            JiraUser user = remoteClient.GetUser("jdoe", "secret", environment.JiraUrl + "/");
            ServerInfo serverInfo = remoteClient.GetServerInfo("jane@example.com", "t0ken", environment.JiraUrl + "/");

            Assert.Equal(new[] { "jdoe", "Jane Doe", "jane@example.com" }, new[] { user.Name, user.DisplayName, user.EmailAddress });
            Assert.Equal(new[] { "9.12.2", "Server" }, new[] { serverInfo.Version, serverInfo.DeploymentType });
            // A wrong password makes the server answer 401, which the client must raise as an
            // exception.
            Assert.ThrowsAny<System.Exception>(() => remoteClient.GetUser("jdoe", "wrong", environment.JiraUrl));
        }

        [Fact]
        public void CreateMetaListsProjectsWithTheirIssueTypes()
        {
            environment.SaveJiraSettings();

            List<Project> projects = new JiraRestClient().GetCreateIssueMetaData().Projects;

            // Projects keep the order of the data file and display as "name (key)".
            Assert.Equal(new[] { "Support (SUP)", "Operations (OPS)" }, projects.Select(p => p.Display));
            Assert.Equal(new[] { "1:Bug:False", "5:Sub-task:True" }, projects[0].IssueTypes.Select(t => t.Id + ":" + t.Name + ":" + t.Subtask));
        }

        [Fact]
        public void CloudSignsInWithTheApiToken()
        {
            environment.SaveJiraSettings();
            StorageItemHandler.Instance.setJiraUsername("jane@example.com");
            StorageItemHandler.Instance.setJiraApiToken("t0ken");
            StorageItemHandler.Instance.setJiraCloud(true);

            // Finding both projects shows that the sign-in with email address and token was
            // accepted.
            Assert.Equal(2, new JiraRestClient().GetCreateIssueMetaData().Projects.Count);
        }

        [Fact]
        public void CreatedIssueReachesTheServerWithAssigneeAndCustomField()
        {
            environment.SaveJiraSettings();
            IJiraRemoteClient remoteClient = new JiraRestClient();
            IssueFields fields = new IssueFields();
            fields.Summary = "Printer broken";
            fields.Description = "It is broken.";
            fields.Assignee = new JiraUser("jdoe");
            fields.CustomField = new List<CustomField> { new CustomField("customfield_10100", "max@customer.example.com") };

            JiraIssue issue = remoteClient.CreateIssue("10000", "1", fields);
            // The test assembly itself is uploaded, as a file that surely exists while the test
            // runs.
            remoteClient.AddAttachment(issue.Key, System.Reflection.Assembly.GetExecutingAssembly().Location);

            Assert.Equal("SUP-1", issue.Key);
            // The stored fields must match this exactly, keys in order: project and issue type as
            // id objects, then summary, description, assignee by name, and each custom field as
            // its own top-level key.
            Assert.Equal("{\"project\":{\"id\":\"10000\"},\"issuetype\":{\"id\":\"1\"},\"summary\":\"Printer broken\",\"description\":\"It is broken.\","
                + "\"assignee\":{\"name\":\"jdoe\"},\"customfield_10100\":\"max@customer.example.com\"}",
                environment.Jira.Issues["SUP-1"].ToString(Newtonsoft.Json.Formatting.None));
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(environment.Jira.AttachmentFolder, "SUP-1", "outlook2jira.Tests.dll")));
        }

        [Fact]
        public void RejectedIssueRaisesJirasMessage()
        {
            environment.SaveJiraSettings();
            IJiraRemoteClient remoteClient = new JiraRestClient();
            IssueFields emptySummary = new IssueFields();
            emptySummary.Summary = "";
            IssueFields notOnScreen = new IssueFields();
            notOnScreen.Summary = "Sub-task";
            notOnScreen.CustomField = new List<CustomField> { new CustomField("customfield_10100", "max@customer.example.com") };

            O2JJiraRestException summaryError = Assert.Throws<O2JJiraRestException>(() => remoteClient.CreateIssue("10000", "1", emptySummary));
            // Issue type 5 allows none of these fields. The expected message names description as
            // well, so the client sends a description even when none was set.
            O2JJiraRestException screenError = Assert.Throws<O2JJiraRestException>(() => remoteClient.CreateIssue("10000", "5", notOnScreen));
            // SUP-99 was never created, so the upload is refused with a 404.
            O2JJiraRestException uploadError = Assert.Throws<O2JJiraRestException>(() => remoteClient.AddAttachment("SUP-99", environment.Jira.AttachmentFolder + "/../jira.json"));

            Assert.Equal("You must specify a summary of the issue.", summaryError.Message);
            Assert.Contains("customfield_10100", screenError.Message);
            Assert.Contains("description", screenError.Message);
            // Both creations were rejected, so the server stored no issue.
            Assert.Empty(environment.Jira.Issues);
            Assert.NotEmpty(uploadError.Message);
        }
    }
}
