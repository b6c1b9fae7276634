using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Jira;
using Xunit;

// StorageItemHandler is one instance per process, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace outlook2jira.Tests
{
    /// <summary>
    /// A Jira stand-in on a free port and an empty stand-in mailbox, both in a folder of their own,
    /// with the add-in started on that mailbox.
    /// </summary>
    public sealed class TestEnvironment : IDisposable
    {
        public const string JIRA_DATA = @"{ ""serverInfo"": { ""version"": ""9.12.2"", ""deploymentType"": ""Server"" },
  ""users"": [ { ""name"": ""jdoe"", ""password"": ""secret"", ""emailAddress"": ""jane@example.com"", ""apiToken"": ""t0ken"", ""displayName"": ""Jane Doe"" } ],
  ""projects"": [
    { ""id"": ""10000"", ""key"": ""SUP"", ""name"": ""Support"", ""issuetypes"": [
      { ""id"": ""1"", ""name"": ""Bug"", ""subtask"": false, ""fields"": { ""summary"": ""Summary"", ""description"": ""Description"", ""assignee"": ""Assignee"",
        ""customfield_10100"": ""Sender"", ""customfield_10101"": ""Recipient"", ""customfield_10103"": ""Mail date"" } },
      { ""id"": ""5"", ""name"": ""Sub-task"", ""subtask"": true, ""fields"": { ""summary"": ""Summary"" } } ] },
    { ""id"": ""10001"", ""key"": ""OPS"", ""name"": ""Operations"", ""issuetypes"": [
      { ""id"": ""3"", ""name"": ""Task"", ""subtask"": false, ""fields"": { ""summary"": ""Summary"", ""description"": ""Description"" } } ] } ] }";

        public TestEnvironment()
        {
            Folder = Path.Combine(Path.GetTempPath(), "o2jtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "jira.json"), JIRA_DATA);
            TcpListener portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            JiraUrl = "http://localhost:" + ((IPEndPoint)portFinder.LocalEndpoint).Port;
            portFinder.Stop();
            Jira = new JiraServer(JiraUrl + "/", Path.Combine(Folder, "jira.json"));
            Jira.Start();
            Mailbox = Path.Combine(Folder, "mailbox");
            AddIn = new ThisAddIn(new Microsoft.Office.Interop.Outlook.Application(Mailbox));
            AddIn.Startup();
        }

        public string Folder { get; private set; }
        public string JiraUrl { get; private set; }
        public JiraServer Jira { get; private set; }
        public string Mailbox { get; private set; }
        public ThisAddIn AddIn { get; private set; }

        /// <summary>
        /// Saves the stand-in's user and URL as the add-in's Jira settings.
        /// </summary>
        public void SaveJiraSettings()
        {
            StorageItemHandler.Instance.setJiraUrl(JiraUrl);
            StorageItemHandler.Instance.setJiraUsername("jdoe");
            StorageItemHandler.Instance.setJiraPassword("secret");
            StorageItemHandler.Instance.saveStorageItem();
        }

        /// <summary>
        /// Writes an .eml and reads it as Outlook's mail item. With attachments, it holds an inline
        /// image that the text body refers to and a PDF.
        /// </summary>
        public Microsoft.Office.Interop.Outlook.MailItem WriteMail(string subject, bool cc, bool attachments)
        {
            string body = "Hello,\r\n\r\nsee here:\r\n[cid:image001.png@01DA53B2.5D1E1E20]\r\nRegards";
            string eml = "From: Max Mustermann <max@customer.example.com>\r\n"
                + "To: Support Team <support@example.com>, helpdesk@example.com\r\n"
                + (cc ? "Cc: Erika Muster <erika@customer.example.com>\r\n" : "")
                + "Subject: " + subject + "\r\nDate: Wed, 31 Jan 2024 09:15:00 +0100\r\nMIME-Version: 1.0\r\n";
            if (attachments)
            {
                eml += "Content-Type: multipart/mixed; boundary=\"b\"\r\n\r\n--b\r\nContent-Type: text/plain\r\n\r\n" + body
                    + "\r\n--b\r\nContent-Type: image/png\r\nContent-Disposition: inline; filename=\"image001.png\"\r\n"
                    + "Content-ID: <image001.png@01DA53B2.5D1E1E20>\r\nContent-Transfer-Encoding: base64\r\n\r\n"
                    + Convert.ToBase64String(new byte[] { 137, 80, 78, 71, 1, 2, 3 })
                    + "\r\n--b\r\nContent-Type: application/pdf\r\nContent-Disposition: attachment; filename=\"report.pdf\"\r\n\r\n%PDF-1.1 report\r\n--b--\r\n";
            }
            else
            {
                eml += "Content-Type: text/plain\r\n\r\n" + body + "\r\n";
            }
            string file = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".eml");
            File.WriteAllText(file, eml);
            return new Microsoft.Office.Interop.Outlook.MailItem(file);
        }

        /// <summary>
        /// Closes what the add-in left open, such as the confirmation.
        /// </summary>
        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
            }
            Jira.Dispose();
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// A control of a form, found by its name.
        /// </summary>
        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls[name];
        }
    }
}
