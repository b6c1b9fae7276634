/*
 * A settings dialog for the Jira connection, loading its values from the shared StorageItemHandler
 * instance and writing them back on Save. The constructor fills the fields, hides version labels
 * that have no stored value and shows a gray sample URL when none is stored. Test Connection
 * queries the server with the entered credentials and shows the returned version and deployment
 * type. Save is enabled by any edit, a Cloud toggle or a successful test. Save stores everything
 * and closes the form.
 */
using outlook2jira.RemoteClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using NLog;
using System.Resources;
using System.Reflection;
using System.Drawing;

namespace outlook2jira {
    public partial class ConfigLogin : Form {
        // global logger configuration
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Supplies the message box texts and the username or email-address label captions.
        /// </summary>
        private readonly ResourceManager resMan = new ResourceManager("outlook2jira.WinFormStrings", Assembly.GetExecutingAssembly());
        private StorageItemHandler userProperties = StorageItemHandler.Instance;
        private O2JUtils utils = new O2JUtils();

        private bool debug;

        private const string SAMPLE_JIRA_URL = "https://jira.server.com:8080";


        public ConfigLogin() {
            debug = userProperties.isDebug();

            InitializeComponent();

            if (string.IsNullOrEmpty(userProperties.getJiraVersion())) {
                labelServerVersion.Visible = false;
                labelServerVersionDyn.Visible = false;
                labelDeploymentType.Visible = false;
                labelDeploymentTypeDyn.Visible = false;
            }

            if (string.IsNullOrEmpty(userProperties.getOutlookIntegrationAppVersion())) {
                labelOutlookIntegrationVersion.Visible = false;
                labelOutlookIntegrationVersionDyn.Visible = false;
            }

            textBoxJiraUrl.Text = userProperties.getJiraUrl();
            textBoxUsername.Text = userProperties.getJiraUsername();
            textBoxPassword.Text = userProperties.getJiraPassword();
            textBoxApiToken.Text = userProperties.getJiraApiToken();
            labelServerVersionDyn.Text = userProperties.getJiraVersion();
            labelDeploymentTypeDyn.Text = userProperties.getJiraDeploymentType();
            labelOutlookIntegrationVersionDyn.Text = userProperties.getOutlookIntegrationAppVersion();
            checkBoxJiraCloud.Checked = userProperties.isJiraCloud();

            // Gray text marks the sample URL as a placeholder; textBoxJiraUrl_Click clears it on
            // the first click, textBoxJiraUrl_TextChanged removes it on the first edit.
            if (string.IsNullOrEmpty(textBoxJiraUrl.Text)) {
                textBoxJiraUrl.ForeColor = Color.Gray;
                textBoxJiraUrl.Text = SAMPLE_JIRA_URL;
            }

            // Setting Checked to true above raises CheckedChanged, which enables the token box and
            // its label; only the unchecked case needs handling here.
            if (!checkBoxJiraCloud.Checked) {
                labelApiToken.Enabled = false;
                textBoxApiToken.Enabled = false;
            }

            // Places the caret after the loaded or sample URL rather than selecting it.
            textBoxJiraUrl.Select(textBoxJiraUrl.TextLength, 0);
            // Attached only after the sample URL is set, so that assignment does not run the
            // placeholder-removal logic.
            textBoxJiraUrl.TextChanged += new EventHandler(textBoxJiraUrl_TextChanged);
            // Must stay last, because the assignments and CheckedChanged above have already
            // enabled Save through inputControls_TextChanged.
            buttonSave.Enabled = false;
        }


        private void button_testConnection_Click(object sender, EventArgs e) {
            // With an empty username the click does nothing at all.
            if (!string.IsNullOrEmpty(textBoxUsername.Text)) {
                JiraUser user = null;
                ServerInfo serverInfo = null;

                try {
                    IJiraRemoteClient remoteClient = new JiraRestClient(true, textBoxJiraUrl.Text);

                    string passwordOrApiToken;
                    if (checkBoxJiraCloud.Checked) {
                        passwordOrApiToken = textBoxApiToken.Text;
                    } else {
                        passwordOrApiToken = textBoxPassword.Text;
                        // The user lookup runs only for non-Cloud logins, so user stays null for
                        // Cloud and selects the Cloud success message below.
                        user = remoteClient.GetUser(textBoxUsername.Text, passwordOrApiToken, textBoxJiraUrl.Text);
                    }

                    serverInfo = remoteClient.GetServerInfo(textBoxUsername.Text, passwordOrApiToken, textBoxJiraUrl.Text);
                    labelServerVersionDyn.Text = serverInfo.Version;
                    // An empty deployment type from the server is displayed, and later saved, as
                    // "Server".
                    if (!string.IsNullOrEmpty(serverInfo.DeploymentType)) {
                        labelDeploymentTypeDyn.Text = serverInfo.DeploymentType;
                    } else {
                        labelDeploymentTypeDyn.Text = "Server";
                    }

                    labelServerVersion.Visible = true;
                    labelServerVersionDyn.Visible = true;
                    labelDeploymentType.Visible = true;
                    labelDeploymentTypeDyn.Visible = true;

                    // A successful test enables Save even when nothing was edited, so the fetched
                    // version and deployment type can be stored.
                    buttonSave.Enabled = true;

                } catch (Exception exc) {
                    // If GetUser or GetServerInfo throws, serverInfo stays null, so no success
                    // message follows this error box.
                    MessageBox.Show(String.Format(resMan.GetString("loginFailed"), textBoxUsername.Text, exc.Message), resMan.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (serverInfo != null) {
                    string loginSuccessStringFormatted;
                    if (user != null) {
                        loginSuccessStringFormatted = String.Format(resMan.GetString("loginSuccessful"), user.DisplayName, user.EmailAddress);
                    } else {
                        loginSuccessStringFormatted = String.Format(resMan.GetString("loginSuccessfulCloud"), textBoxUsername.Text);
                    }

                    MessageBox.Show(loginSuccessStringFormatted, resMan.GetString("testConnection"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }


        private void buttonSave_Click(object sender, EventArgs e) {
            // The gray sample URL is not saved. Cope with an extra / at the end of the URL
            string newURL = textBoxJiraUrl.ForeColor == Color.Gray ? "" : textBoxJiraUrl.Text;
            if (newURL != "") {
                if (newURL.EndsWith("/")) {
                    newURL = newURL.Remove(newURL.Length - 1, 1);
                }
            }
            // For a Cloud login without an API token nothing is stored and the form stays open.
            if (checkBoxJiraCloud.Checked && string.IsNullOrEmpty(textBoxApiToken.Text)) {
                MessageBox.Show(resMan.GetString("apiTokenNeedToBeAdded"), resMan.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            } else {

                userProperties.setJiraUrl(newURL);
                userProperties.setJiraUsername(textBoxUsername.Text);
                userProperties.setJiraPassword(textBoxPassword.Text);
                userProperties.setJiraApiToken(textBoxApiToken.Text);
                // Version and deployment type come from the labels, which hold either the stored
                // values or the last successful test.
                userProperties.setJiraVersion(labelServerVersionDyn.Text);
                userProperties.setJiraCloud(checkBoxJiraCloud.Checked);
                userProperties.setJiraDeploymentType(labelDeploymentTypeDyn.Text);
                userProperties.saveStorageItem();
                closeWindow();
            }
        }
        private void inputControls_TextChanged(object sender, EventArgs e) {
            buttonSave.Enabled = true;
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            closeWindow();
        }

        private void closeWindow() {
            this.Close();
        }

        private void textBoxJiraUrl_Click(object sender, System.EventArgs e) {
            // Gray text marks the sample URL, so a first click empties the box for typing.
            if (textBoxJiraUrl.ForeColor == Color.Gray) {
                textBoxJiraUrl.Clear();
                textBoxJiraUrl.ForeColor = Color.Black;
            }
        }

        private void textBoxJiraUrl_TextChanged(object sender, System.EventArgs e) {
            // While the gray sample URL is shown, the first change removes it and keeps, in black,
            // what was typed or pasted in its place; Backspace or Delete on it empties the box.
            if (textBoxJiraUrl.ForeColor == Color.Gray) {
                string text = textBoxJiraUrl.Text;
                // Turning the text black before changing Text stops this handler from acting again
                // when Text or Clear raises TextChanged once more.
                textBoxJiraUrl.ForeColor = Color.Black;
                if (text.Contains(SAMPLE_JIRA_URL)) {
                    // Typing "x" at the end of the sample gives the sample followed by "x", which
                    // contains the sample and leaves just "x".
                    textBoxJiraUrl.Text = text.Remove(text.IndexOf(SAMPLE_JIRA_URL), SAMPLE_JIRA_URL.Length);
                    textBoxJiraUrl.Select(textBoxJiraUrl.TextLength, 0);
                } else if (Enumerable.Range(0, SAMPLE_JIRA_URL.Length).Any(i => SAMPLE_JIRA_URL.Remove(i, 1) == text)) {
                    textBoxJiraUrl.Clear();
                }
            }
            // Every URL change, including the removal above, enables Save.
            inputControls_TextChanged(sender, e);
        }

        private void checkBoxJiraCloud_CheckedChanged(object sender, EventArgs e) {
            if (checkBoxJiraCloud.Checked) {
                textBoxApiToken.Enabled = true;
                labelApiToken.Enabled = true;
                // A Cloud login is made with an email address, and the label switches to bold to
                // show this.
                labelUsername.Text = resMan.GetString("emailAddress");
                labelUsername.Font = new Font(DefaultFont, FontStyle.Bold);
            } else {
                textBoxApiToken.Enabled = false;
                labelApiToken.Enabled = false;
                labelUsername.Text = resMan.GetString("username");
                labelUsername.Font = new Font(DefaultFont, FontStyle.Regular);
            }
            // Switching between Cloud and non-Cloud also enables Save.
            inputControls_TextChanged(sender, e);
        }

    }
}
