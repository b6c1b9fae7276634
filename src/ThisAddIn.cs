using Microsoft.Office.Interop.Outlook;

namespace outlook2jira
{
    /// <summary>
    /// The class Outlook loads: it starts the settings store and holds the add-in's two buttons.
    /// </summary>
    public class ThisAddIn
    {
        private readonly _Application application;

        public ThisAddIn(_Application application)
        {
            this.application = application;
        }

        public void Startup()
        {
            StorageItemHandler.Instance.initializeProperties(application);
        }

        /// <summary>
        /// The button that creates an issue from the selected mail.
        /// </summary>
        public void CreateIssue(MailItem mail)
        {
            using (CreateIssueDialog createIssueDialog = new CreateIssueDialog(mail))
            {
                createIssueDialog.ShowDialog();
            }
        }

        /// <summary>
        /// The button that opens the Jira settings.
        /// </summary>
        public void OpenSettings()
        {
            using (ConfigLogin configLogin = new ConfigLogin())
            {
                configLogin.ShowDialog();
            }
        }
    }
}
