/*
 * Turns one Outlook mail into a Jira issue. The constructor reads the user settings, loads
 * projects with their create metadata through the REST client, and prefills the summary, the
 * description and an attachment checklist from the mail. Picking a project fills the issue-type
 * list from that cached metadata. On create, the form is turned into IssueFields, which are either
 * posted over REST, after which the checked attachments are uploaded, or handed to
 * CreateIssueBrowser; that browser may report back through IssueHasBeenCreatedByBrowser. The mail
 * COM object is kept in a field until creation finishes or the form closes, and is released then.
 */
using Microsoft.Office.Interop.Outlook;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using outlook2jira.RemoteClient;
using System.Resources;
using System.Reflection;

namespace outlook2jira
{
    /// <summary>
    /// Main Dialog to create issues in JIRA
    /// </summary>
    partial class CreateIssueDialog : Form
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ResourceManager resMan = new ResourceManager("outlook2jira.WinFormStrings", Assembly.GetExecutingAssembly());
        Microsoft.Office.Interop.Outlook.MailItem mailItem;
        bool logging;

        /// <summary>
        /// Filled from the mail's attachments in the constructor; the checklist gets one item per
        /// entry, in this dictionary's enumeration order, and the utils calls receive both the
        /// dictionary and the checklist.
        /// </summary>
        Dictionary<int, Attachment> attachmentDictionary;
        /// <summary>
        /// Fixed once per dialog so the checklist names, the generated description and the uploaded
        /// file names all carry the same suffix.
        /// </summary>
        string attachmentSuffix;
        /// <summary>
        /// Stays null when loading the metadata fails; getIssueTypeForProject checks for that.
        /// </summary>
        List<Project> projects;
        IJiraRemoteClient remoteJiraClient;
        StorageItemHandler userProperties = StorageItemHandler.Instance;
        O2JUtils utils = new O2JUtils();

        /// <summary>
        /// The mail item is held for the dialog's lifetime and released at the end of
        /// buttonCreateIssue_Click, or in CreateIssueDialog_FormClosed when the dialog is closed
        /// without creating an issue.
        /// </summary>
        internal CreateIssueDialog(MailItem mail)
        {
            mailItem = mail;
            logging = userProperties.isLogging();
            // Must run before LoadAndPreselectProjects and the checkbox assignments below, because
            // they use the controls it creates.
            InitializeComponent();

            // Binding the project DataSource here can raise SelectedIndexChanged, so issue types
            // may already be loaded when this call returns.
            LoadAndPreselectProjects();

            checkBoxAssign.Checked = userProperties.isAssignToUser();
            checkBoxAddHeaderInformation.Checked = userProperties.isHeaderInformation();
            checkBoxEmbeddedBrowser.Checked = userProperties.isDisplayEmbeddedBrowser();
            checkBoxAddMailAsAttachment.Checked = userProperties.isAddMailAsAttachment();
            textBoxSubject.Text = mailItem.Subject;

            // Pattern "_yyyyMMdd_HHmm" from the current local time, or an empty string when the
            // timestamp setting is off.
            attachmentSuffix = userProperties.isAddTimestampToAttachmentFilename()
                                ? DateTime.Now.ToString("_yyyyMMdd_HHmm")
                                : "";

            if (!userProperties.isDoNotAddDescription())
            {
                // Reads the header checkbox set at 287, so that assignment has to come first.
                textBoxDescription.Text = utils.generateDescription(checkBoxAddHeaderInformation.Checked, mailItem, attachmentSuffix);
            }


            Attachments attachments = mailItem.Attachments;
            this.attachmentDictionary = utils.getFilledAttachmentDictionary(attachments);

            foreach (KeyValuePair<int, Attachment> entry in attachmentDictionary)
            {
                string attachmentName = utils.getAttachmentNameWithSuffix(entry.Value.FileName, attachmentSuffix);
                // The second argument sets each item's initial checked state from
                // preselectAttachment, applied to the suffixed name.
                checkedListBoxAttachments.Items.Add(attachmentName, utils.preselectAttachment(attachmentName));
            }

            // Puts the caret at the start of the generated text.
            textBoxDescription.SelectionStart = 0;

            this.ActiveControl = comboBoxSelectProject;
        }
        /// <summary>
        /// Loads the projects from JIRA and preselects the project based on the sender of the mail
        /// </summary>
        private void LoadAndPreselectProjects()
        {
            try
            {
                remoteJiraClient = new JiraRestClient();

                CreateMeta createMetaData = remoteJiraClient.GetCreateIssueMetaData();
                projects = createMetaData.Projects;
            }
            catch (System.Exception e)
            {
                // On failure projects keeps its previous value (null on first load), so the else
                // branch below reports that no projects were found and disables creation.
                MessageBox.Show(e.Message, resMan.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (projects != null && projects.Count > 0)
            {
                // DisplayMember and ValueMember are set before DataSource so the first binding
                // already uses them; SelectedValue is then a Project.Id, which is cast to String
                // at 359 and 398.
                comboBoxSelectProject.DisplayMember = "Display";
                comboBoxSelectProject.ValueMember = "Id";
                comboBoxSelectProject.DataSource = projects;

                // When no project matches the sender, the first bound project stays selected.
                String preselectProjectViaSender = utils.preselectProject(projects, utils.GetSendersMailAddressFromMailitem(mailItem));
                if (preselectProjectViaSender != null)
                {
                    // Changing SelectedValue raises SelectedIndexChanged again, so the issue types
                    // are reloaded for the preselected project.
                    comboBoxSelectProject.SelectedValue = preselectProjectViaSender;
                }
            }
            else
            {
                MessageBox.Show(resMan.GetString("noProjectsFound"), resMan.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                buttonCreateIssue.Enabled = false;
            }

        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Loads selectable IssueTypes based on the chosen project from the dropdown
        /// </summary>
        private void comboBoxSelectProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The cast gives null when nothing is selected; getIssueTypeForProject ignores null
            // and empty ids.
            String selectedProject = (String)comboBoxSelectProject.SelectedValue;
            getIssueTypeForProject(selectedProject);
        }
        /// <summary>
        /// Sets IssueType with the preselected one (coming from the mailhandler rules) from the userProperties (if present)
        /// </summary>
        private void getIssueTypeForProject(String projectId)
        {
            if (!String.IsNullOrEmpty(projectId) && projects != null)
            {
                // First would throw if no project had this Id; the Id always comes from the same
                // bound projects list.
                List<IssueType> issueTypes = projects.First(x => x.Id.Equals(projectId)).IssueTypes;
                if (issueTypes.Count > 0)
                {
                    comboBoxSelectIssueType.DisplayMember = "Name";
                    comboBoxSelectIssueType.ValueMember = "Id";
                    // Subtask types are left out of the list the user can pick from.
                    comboBoxSelectIssueType.DataSource = issueTypes.Where(x => x.Subtask == false).ToList();

                    if (userProperties.isUseDefaultIssueType())
                    { 
                        string defaultIssueType = userProperties.getDefaultIssueType();
                        if (!string.IsNullOrEmpty(defaultIssueType) && issueTypes.Exists(obj => obj.Name.Equals(defaultIssueType)))
                        {
                            // On a DropDownList, setting Text selects the item whose display name
                            // matches.
                            comboBoxSelectIssueType.Text = defaultIssueType;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Issuecreation depending on the parameter "UseEmbeddedBrowser". If it is not checked,
        /// the issuefields are sent to the Jira Api and an issue is created in jira. After creation all files
        /// are attached to the created issue and a confirmation with the issue URL is shown.
        /// If the parameter "UseEmbeddedBrowser" is checked (or the creation failed) the preselected
        /// Jira Create Issue form is shown in the embedded browser.
        /// </summary>
        private void buttonCreateIssue_Click(object sender, System.EventArgs e)
        {

            String projectId = (String)comboBoxSelectProject.SelectedValue;
            String issueTypeId = (String)comboBoxSelectIssueType.SelectedValue;

            // Built before the branch, so the REST call and the embedded browser receive the same
            // fields.
            IssueFields issueFields = prepareIssueFields(projectId, issueTypeId);
            JiraIssue createdJiraIssue = null;

            // REST creation runs only when the embedded browser is unchecked; an
            // O2JJiraRestException leaves createdJiraIssue null, so the code falls through to the
            // browser.
            if (!checkBoxEmbeddedBrowser.Checked)
            {
                try
                {
                    createdJiraIssue = remoteJiraClient.CreateIssue(projectId, issueTypeId, issueFields);
                }
                catch (O2JJiraRestException o2je)
                {
                    MessageBox.Show(o2je.Message, resMan.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            if (createdJiraIssue != null)
            {
                // Uploads the checked attachments to the new issue, keyed by its issue key.
                utils.AddAttachmentsToIssue(createdJiraIssue.Key, checkedListBoxAttachments, attachmentDictionary, attachmentSuffix, true);

                if (checkBoxAddMailAsAttachment.Checked)
                {
                    utils.AddMailAsAttachment(createdJiraIssue.Key, mailItem);
                }

                displaySuccessfullyCreatedMessage(createdJiraIssue.Key);
            }
            else
            {
                // show the embedded browser
                using (CreateIssueBrowser createIssueBrowser = new CreateIssueBrowser(projectId, issueTypeId, issueFields, checkBoxAssign.Checked))
                {
                    // sets the host window (current) active - some error occur without that ...
                    createIssueBrowser.ShowDialog(this);
                    createIssueBrowser.BringToFront();
                }
            }
            // release the used mailitem
            if (Marshal.IsComObject(mailItem))
            {
                // Released here, and mailItem is set to null below, so the FormClosed handler
                // raised by Close does not release it a second time.
                Marshal.ReleaseComObject(mailItem);
            }
            mailItem = null;

            Close();
        }
        private void CreateIssueDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cancel and the window's close button don't pass buttonCreateIssue_Click.
            if (mailItem != null && Marshal.IsComObject(mailItem))
            {
                Marshal.ReleaseComObject(mailItem);
            }
        }
        /// <summary>
        /// Prepares all data typed into the form, which is needed or the JIRA Rest Api
        /// </summary>
        /// <param name="projectId">Projects Id</param>
        /// <param name="issueTypeId">IssueType ID</param>
        /// <returns></returns>
        IssueFields prepareIssueFields(String projectId, String issueTypeId)
        {
            // Summary is the subject box; the description is the description box text followed by
            // the markup that addMarkupForAttachments returns.
            IssueFields issueFields = new IssueFields();
            issueFields.Summary = textBoxSubject.Text;
            String filenamesMarkdown = utils.addMarkupForAttachments(checkedListBoxAttachments, attachmentDictionary, textBoxDescription.Text, attachmentSuffix);
            issueFields.Description = textBoxDescription.Text + filenamesMarkdown;

            if (checkBoxAddMailAsAttachment.Checked)
            {
                var filename = utils.getFileNameOfMailAttachment(mailItem);
                // Replaces the "[^mail]" placeholder with the Jira wiki link to the mail's own
                // attachment file name.
                issueFields.Description = issueFields.Description.Replace("[^mail]", "[^" + filename + "]");

                issueFields.Description = utils.addReferenceToMailAttachment(issueFields.Description, checkedListBoxAttachments, filename);
            }

            try
            {
                // Raw create-meta text for this project and type; the assignee and every custom
                // field below are added only if their key occurs in it as a plain substring.
                var createMetaRaw = remoteJiraClient.getRawResponseCreateMeta(projectId, issueTypeId);

                if (checkBoxAssign.Checked && !String.IsNullOrEmpty(createMetaRaw) && createMetaRaw.Contains("assignee"))
                {
                    issueFields.Assignee = new JiraUser(userProperties.getJiraUsername());
                }
                List <CustomField> customfields = new List<CustomField>();
                // Each setting names a custom field; sender, To, CC and received date are copied
                // in that order.
                prepareCustomField(createMetaRaw, customfields, userProperties.getCopyMailAddressToCFSender(), utils.GetSendersMailAddressFromMailitem(mailItem));
                prepareCustomField(createMetaRaw, customfields, userProperties.getCopyMailAddressToCFRecipient(), mailItem.To);
                prepareCustomField(createMetaRaw, customfields, userProperties.getCopyMailAddressToCFCc(), mailItem.CC);
                prepareCustomField(createMetaRaw, customfields, userProperties.getCopyDateToCFDate(), getMailDateAsJiraCFDateFormat());
                issueFields.CustomField = customfields;

            }
            catch (O2JJiraRestException o2je)
            {
                // On failure the returned fields keep the summary and description but carry no
                // assignee or custom fields.
                MessageBox.Show(o2je.Message, resMan.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return issueFields;
        }

        private String getMailDateAsJiraCFDateFormat()
        {
            // A format such as "…:45.123+02:00" becomes "…:45.123+0200" after the Remove below,
            // which drops the colon three characters from the end.
            String stringDatetime = mailItem.ReceivedTime.ToString("yyyy-MM-ddTHH\\:mm\\:ss.fffzzz");
            return stringDatetime.Remove(stringDatetime.Length - 3, 1);
        }
        List<CustomField> prepareCustomField(String createMetaRaw, List<CustomField> cfList, String customField, String value)
        {
            // An empty setting or "0" means no field is configured; the field is also skipped when
            // the create metadata does not mention it.
            if (!String.IsNullOrEmpty(customField) && !customField.Equals("0") && createMetaRaw.Contains(customField))
            {
                cfList.Add(new CustomField(customField, value));
            }
            // Returns the same list it added to; the callers in this file ignore the return value.
            return cfList;
        }

        /// <summary>
        /// Called from CreateIssueBrowser if the issue is created successfully via the
        /// embedded browser.
        /// The issue is send as an argument.
        /// </summary>
        public void IssueHasBeenCreatedByBrowser(string issueKey)
        {
            // An empty or null key is ignored, so nothing is uploaded and no confirmation is
            // shown.
            if (!String.IsNullOrEmpty(issueKey))
            {
                // The same upload steps as the REST path in buttonCreateIssue_Click.
                utils.AddAttachmentsToIssue(issueKey, checkedListBoxAttachments, attachmentDictionary, attachmentSuffix, true);

                if (checkBoxAddMailAsAttachment.Checked)
                {
                    utils.AddMailAsAttachment(issueKey, mailItem);
                }

                displaySuccessfullyCreatedMessage(issueKey);
            }
        }

        void displaySuccessfullyCreatedMessage(String issueKey)
        {
            // The confirmation is shown only while the isDisplayConfirmation setting is true.
            if (userProperties.isDisplayConfirmation())
            {
                // The link is the configured Jira base URL followed by "/browse/" and the issue
                // key.
                O2JMessageBox confirmation = new O2JMessageBox(resMan.GetString("issueSuccessfullyCreated"), resMan.GetString("issueCreated"), userProperties.getJiraUrl() + "/browse/" + issueKey);
                confirmation.TopMost = true;
                // Shown without blocking and kept above other windows.
                confirmation.Show();
            }
        }

        private void checkBoxAddHeaderInformation_CheckedChanged(object sender, EventArgs e)
        {
            // We ony need to update the description if it is not the only information source for jira
            if (!userProperties.isDoNotAddDescription())
            {
                // Replaces the whole description, so edits already typed into the box are lost.
                textBoxDescription.Text = utils.generateDescription(checkBoxAddHeaderInformation.Checked, mailItem, attachmentSuffix);
            }
        }
        private void textBoxDescription_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {

                // A new menu is built and assigned on each right-button release, replacing the
                // previous one.
                ContextMenu contextMenu = new ContextMenu();
                MenuItem item;

                item = new MenuItem(resMan.GetString("cut"));
                item.Click += CutAction;

                contextMenu.MenuItems.Add(item);

                item = new MenuItem(resMan.GetString("copy"));
                item.Click += CopyAction;

                contextMenu.MenuItems.Add(item);

                item = new MenuItem(resMan.GetString("paste"));
                item.Click += PasteAction;

                contextMenu.MenuItems.Add(item);

                textBoxDescription.ContextMenu = contextMenu;
            }
        }

        private void CutAction(System.Object sender, System.EventArgs e)
        {
            textBoxDescription.Cut();
        }
        private void CopyAction(System.Object sender, System.EventArgs e)
        {
            // Clipboard.SetText refuses an empty string, so nothing is copied without a selection.
            if (textBoxDescription.SelectionLength > 0)
            {
                Clipboard.SetText(textBoxDescription.SelectedText);
            }
        }
        private void PasteAction(System.Object sender, System.EventArgs e)
        {
            if (Clipboard.ContainsText())
            {
                // Appends the clipboard text to the end of the description, whatever the caret
                // position or selection.
                textBoxDescription.Text += Clipboard.GetText(TextDataFormat.Text);
            }
        }
        private void checkBoxSelectAllAttachments_CheckedChanged(object sender, EventArgs e)
        {
            // Sets every checklist item's checked state to match the select-all checkbox.
            utils.checkAllItemOfCheckListBox(ref this.checkedListBoxAttachments, this.checkBoxSelectAllAttachments.Checked);
        }
    }
}
