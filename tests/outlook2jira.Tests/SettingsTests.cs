/*
 * Checks that the add-in's settings start at their defaults and that settings saved through the
 * login dialog come back after a restart. Each test gets a fresh environment from the field
 * initializer, and Dispose tears it down afterwards. Settings are read through the process-wide
 * StorageItemHandler instance, so values the add-in loads on startup are what the assertions see.
 */
using System.Windows.Forms;
using Xunit;

namespace outlook2jira.Tests
{
    public class SettingsTests : System.IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test starts the add-in on its own empty
        /// mailbox.
        /// </summary>
        private readonly TestEnvironment environment = new TestEnvironment();
        private readonly StorageItemHandler userProperties = StorageItemHandler.Instance;

        public void Dispose()
        {
            environment.Dispose();
        }

        [Fact]
        public void StartupCreatesTheDefaults()
        {
            // These five settings must come up true on an empty mailbox.
            Assert.Equal(new[] { true, true, true, true, true },
                new[] { userProperties.isUseDefaultIssueKeyPattern(), userProperties.isUseThumbnailAttribute(), userProperties.isAddTimestampToAttachmentFilename(),
                    userProperties.isPreselectAttachments(), userProperties.isPreselectAttachmentsImages() });
            // A new bool[16] is sixteen false values, one per flag in the list that follows.
            Assert.Equal(new bool[16],
                new[] { userProperties.isHeaderInformation(), userProperties.isDisplayConfirmation(), userProperties.isDisplayConfirmationComment(),
                    userProperties.isDisplayEmbeddedBrowser(), userProperties.isAssignToUser(), userProperties.isLogging(), userProperties.isDebug(),
                    userProperties.isUseDefaultIssueType(), userProperties.isUseCustomIssueKeyPattern(), userProperties.isPreselectAttachmentsAllOther(),
                    userProperties.isJEMHActivated(), userProperties.isAddMailAsAttachment(), userProperties.isDoNotAddDescription(),
                    userProperties.isWikifyDisabled(), userProperties.isJiraCloud(), userProperties.isAutoSearchForIssuesForCommentsDisabled() });
            // Concatenating the four values passes only if each is empty or null, since null
            // concatenates as "".
            Assert.Equal("", userProperties.getJiraUrl() + userProperties.getJiraUsername() + userProperties.getProjectMapping() + userProperties.getCopyDateToCFDate());
        }

        [Fact]
        public void SavedSettingsAreThereAtTheNextStart()
        {
            using (ConfigLogin configLogin = new ConfigLogin())
            {
                configLogin.Show();
                // A keystroke at the caret into the gray sample URL leaves only that character, in black.
                TextBox textBoxJiraUrl = TestEnvironment.Control<TextBox>(configLogin, "textBoxJiraUrl");
                textBoxJiraUrl.Text = textBoxJiraUrl.Text.Insert(textBoxJiraUrl.SelectionStart, "h");
                Assert.Equal("h", textBoxJiraUrl.Text);
                Assert.Equal(System.Drawing.Color.Black, textBoxJiraUrl.ForeColor);
                // The assertion below expects this URL back without its trailing slash.
                textBoxJiraUrl.Text = "https://jira.example.com/";
                TestEnvironment.Control<TextBox>(configLogin, "textBoxUsername").Text = "jane@example.com";
                TestEnvironment.Control<TextBox>(configLogin, "textBoxPassword").Text = "secret";
                TestEnvironment.Control<CheckBox>(configLogin, "checkBoxJiraCloud").Checked = true;
                TestEnvironment.Control<TextBox>(configLogin, "textBoxApiToken").Text = "t0ken";
                TestEnvironment.Control<Button>(configLogin, "buttonSave").PerformClick();
            }
            // This in-memory change is never saved, so seeing the saved URL below proves that
            // Startup reloads settings from the mailbox.
            userProperties.setJiraUrl("changed, not saved");

            // A second add-in on the same mailbox path acts as the next start.
            new ThisAddIn(new Microsoft.Office.Interop.Outlook.Application(environment.Mailbox)).Startup();

            Assert.Equal(new[] { "https://jira.example.com", "jane@example.com", "secret", "t0ken" },
                new[] { userProperties.getJiraUrl(), userProperties.getJiraUsername(), userProperties.getJiraPassword(), userProperties.getJiraApiToken() });
            Assert.True(userProperties.isJiraCloud());
            // A default that the dialog does not touch must keep its value through the save and
            // reload.
            Assert.True(userProperties.isUseThumbnailAttribute());
        }
    }
}
