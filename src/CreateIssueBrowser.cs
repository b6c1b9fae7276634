/*
 * Drives an embedded browser through the Jira create-issue page to create an issue from prepared
 * fields, chaining steps through DocumentCompleted handlers that each unsubscribe themselves and
 * subscribe the next. The constructor reads settings and opens the create page, adding a Basic
 * authorization header on non-Cloud deployments. SetDescription fills the description and submits,
 * SetSummaryAndCustomfields fills the summary, custom fields and assignee and then shows the form,
 * and CheckPageAfterFormSubmit judges the resulting URL to wait again, report the new issue key to
 * the owning CreateIssueDialog, or close. When the create page lacks its fields, a Cloud
 * deployment runs a timed sign-in sequence on one shared DispatcherTimer, while other deployments
 * reload the page once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using SHDocVw;
using System.Collections.Generic;
using System.Text; // UTF8 Encoding
using System.Linq; // Split
using System.Globalization; //DateTime culture
using System.Windows.Threading; // DispatcherTimer
using System.Diagnostics;
using NLog;

namespace outlook2jira
{
    public class CreateIssueBrowser : Form
    {
        /// <summary>
        /// Credentials and base URL are copied from the stored settings once, in the constructor,
        /// and used for the auth header, the Cloud sign-in form and the assignee fields.
        /// </summary>
        string jiraUsername;
        string jiraPassword;
        string jiraUrl;
        string projectId;
        string issueTypeId;
        /// <summary>
        /// Values written into the page: description first, then summary, custom fields by element
        /// id.
        /// </summary>
        RemoteClient.IssueFields fields;
        bool assignToUser;
        bool logging;
        bool debug;
        /// <summary>
        /// ActiveX view of webBrowser1, kept only to receive NewWindow2; stays null where the cast
        /// is unsupported.
        /// </summary>
        private SHDocVw.WebBrowser newWindowBrowser;
        /// <summary>
        /// Set the first time ReloadCreateIssueDialogOnce runs, so the create page is reopened at
        /// most once per form.
        /// </summary>
        private bool reloadedCreateIssueDialog;
        /// <summary>
        /// One timer reused by every Cloud sign-in step; each tick handler stops it and removes
        /// itself before the next step adds its own.
        /// </summary>
        private DispatcherTimer dispatcherTimer;
        /// <summary>
        /// URL of the previous document seen by WaitForCloudLoginCompleted; a change from it marks
        /// the sign-in as finished.
        /// </summary>
        private string waitForLoginCompletedPreviousUrl;
        /// <summary>
        /// Seconds between sign-in steps; the failure check waits three times this, 6 seconds.
        /// </summary>
        private const int DISPATCHER_TIMESPAN = 2;
        /// <summary>
        /// .NET format used when the page declares no date-picker format.
        /// </summary>
        private const string DEFAULT_DATE_PICKER_FORMAT = "d/MMM/yy h:mm tt";
        private System.ComponentModel.IContainer components = null;
        private O2JWebBrowser webBrowser1;
        ResourceManager resMan = new System.Resources.ResourceManager("outlook2jira.WinFormStrings", Assembly.GetExecutingAssembly());
        readonly StorageItemHandler userProperties = StorageItemHandler.Instance;
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private void newWindowBrowser_NewWindow2(ref object ppDisp, ref bool Cancel)
        {
            // A window the page asks to open is hosted in a Popup owned by this form; handing back
            // the popup browser's ActiveX object makes the new window load there instead of in a
            // separate browser.
            Popup popup = new Popup();
            popup.Show(this);
            popup.BringToFront();
            ppDisp = popup.WebBrowser1.ActiveXInstance;
        }

        public CreateIssueBrowser(string projectId, string issueTypeId, RemoteClient.IssueFields fields, bool assignToUser)
        {
            this.logging = userProperties.isLogging();
            this.debug = userProperties.isDebug();
            this.jiraUrl = userProperties.getJiraUrl();
            this.jiraUsername = userProperties.getJiraUsername();
            this.jiraPassword = userProperties.getJiraPassword();
            this.issueTypeId = issueTypeId;
            this.projectId = projectId;
            this.fields = fields;
            this.assignToUser = assignToUser;
            InitializeComponent();
            // Disables the browser's own keyboard shortcuts inside the embedded page.
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            this.webBrowser1.ScriptErrorsSuppressed = true;
            // Setting ScriptErrorsSuppressed has made the control's ActiveX object, whose
            // NewWindow2 event lets pages open their windows in a Popup.
            try
            {
                newWindowBrowser = (SHDocVw.WebBrowser)webBrowser1.ActiveXInstance;
                newWindowBrowser.NewWindow2 += new DWebBrowserEvents2_NewWindow2EventHandler(newWindowBrowser_NewWindow2);
            }
            catch (NotSupportedException)
            {
                // Mono's WebBrowser has no ActiveX object.
            }
            // Navigation starts right away in the constructor, so the first DocumentCompleted can
            // arrive once the message loop runs.
            OpenCreateIssueDialog();
        }

        public void OpenCreateIssueDialog()
        {
            // In debug mode the page is visible during the automated steps; otherwise it stays
            // hidden until the form is ready for the user.
            if (this.debug)
            {
                this.webBrowser1.Visible = true;
            }
            else
            {
                this.webBrowser1.Visible = false;
            }

            // Called again on every reload or after sign-in; SetDescription removes itself on each
            // call, so only one subscription is live at a time.
            this.webBrowser1.DocumentCompleted +=
                new WebBrowserDocumentCompletedEventHandler(this.SetDescription);
            // Project and issue type are passed as query parameters, which preselects them on the
            // create page.
            string url = this.jiraUrl + "/secure/CreateIssue.jspa?pid=" + this.projectId + "&issuetype=" + this.issueTypeId;
            // Deployment type is compared case-sensitively with "Cloud"; any other value takes the
            // Basic-auth path.
            if (this.userProperties.getJiraDeploymentType().Equals("Cloud"))
            {
                // Cloud relies on the browser's existing session, so no header is sent; a missing
                // session shows up in SetDescription as absent fields.
                this.webBrowser1.Navigate(url);
            }
            else
            {
                // Header value is base64 of "user:password" in UTF-8; for user "a" and password
                // "b", "a:b" encodes to "YTpi". The trailing newline ends the header line.
                string authdata = "Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(this.jiraUsername + ':' + this.jiraPassword)) + Environment.NewLine;
                this.webBrowser1.Navigate(url, "", null, authdata);
            }
        }

        private void OpenJiraCloudLoginPage()
        {
            this.webBrowser1.Visible = false;

            this.webBrowser1.DocumentCompleted +=
                new WebBrowserDocumentCompletedEventHandler(this.LoginToJiraCloud);

            // The user name is escaped to prefill the email field, e.g. "a+b" becomes "a%2Bb".
            this.webBrowser1.Navigate("https://id.atlassian.com/login?email=" + Uri.EscapeDataString(jiraUsername));
        }

        private void LoginToJiraCloud(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Removing with a new delegate works because delegates compare equal by target and
            // method.
            this.webBrowser1.DocumentCompleted -=
                new WebBrowserDocumentCompletedEventHandler(this.LoginToJiraCloud);

            // Clicking submit with the email prefilled moves the sign-in page on to its password
            // step.
            if (webBrowser1.Document.GetElementById("login-submit") != null)
            {
                webBrowser1.Document.GetElementById("login-submit").InvokeMember("click");
            }

            // The password field appears without a new DocumentCompleted, so the next step is
            // polled after DISPATCHER_TIMESPAN seconds instead.
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(DispatcherTimerEnterPassword);
            dispatcherTimer.Interval = new TimeSpan(0, 0, DISPATCHER_TIMESPAN);
            dispatcherTimer.Start();
        }

        private void DispatcherTimerEnterPassword(object sender, EventArgs e)
        {
            // If the password field has not appeared, the chain simply ends here with no retry and
            // no message.
            dispatcherTimer.Stop();
            dispatcherTimer.Tick -= new EventHandler(DispatcherTimerEnterPassword);
            if (webBrowser1.Document.GetElementById("password") != null)
            {
                webBrowser1.Document.GetElementById("password").InnerText = jiraPassword;
                dispatcherTimer.Tick += new EventHandler(DispatcherTimerClickLogin);
                dispatcherTimer.Interval = new TimeSpan(0, 0, DISPATCHER_TIMESPAN);
                dispatcherTimer.Start();
            }
        }

        private void DispatcherTimerClickLogin(object sender, EventArgs e)
        {
            dispatcherTimer.Stop();
            dispatcherTimer.Tick -= new EventHandler(DispatcherTimerClickLogin);
            if (webBrowser1.Document.GetElementById("login-submit") != null)
            {
                webBrowser1.Document.GetElementById("login-submit").InvokeMember("click");
            }

            // From here the sign-in can finish in WaitForCloudLoginCompleted, which stops the
            // timer, or time out in DispatcherTimerCheckForCloudLoginFailure after 6 seconds.
            this.webBrowser1.DocumentCompleted +=
                new WebBrowserDocumentCompletedEventHandler(this.WaitForCloudLoginCompleted);

            dispatcherTimer.Tick += new EventHandler(DispatcherTimerCheckForCloudLoginFailure);
            dispatcherTimer.Interval = new TimeSpan(0, 0, DISPATCHER_TIMESPAN * 3);
            dispatcherTimer.Start();
        }

        private void DispatcherTimerCheckForCloudLoginFailure(object sender, EventArgs e)
        {
            dispatcherTimer.Stop();
            dispatcherTimer.Tick -= new EventHandler(DispatcherTimerCheckForCloudLoginFailure);
            // Both URLs are lowercased, so a stored URL with capitals still matches.
            if (!webBrowser1.Url.ToString().ToLower().StartsWith(jiraUrl.ToLower()))
            {
                if (logging)
                {
                    logger.Debug("CheckForCloudLoginIssues: Could not login to Jira Cloud.");
                }
                MessageBox.Show(resMan.GetString("cloudWebLoginFailed"), resMan.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                CleanupAndClose();
            }
        }

        // For Jira Cloud two navigation process are executed - one triggered with login button click, antother automatically
        // by Jira site (DocumentCompleted event raised two times). Antother navigation from Jira site will
        // redirect to Jira create issue page. Therefore, DocumentCompleted event is catched for second securityHandShake control
        // and try to validate the URL.
        private void WaitForCloudLoginCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Any completed document cancels the pending failure check.
            dispatcherTimer.Stop();
            string docUrl = webBrowser1.Url.ToString();
            // set initial value
            if (String.IsNullOrEmpty(this.waitForLoginCompletedPreviousUrl))
            {
                // First document only records its URL; completion needs a later document with a
                // different URL.
                this.waitForLoginCompletedPreviousUrl = docUrl;
            }
            if (!(this.waitForLoginCompletedPreviousUrl.Equals(docUrl)))
            {
                if (logging)
                {
                    logger.Debug("WaitForCloudLoginCompleted: Jira Cloud Login completed");
                }
                this.webBrowser1.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(this.WaitForCloudLoginCompleted);
                // Stops any further redirect before reopening the create page, which now sends the
                // signed-in session.
                this.webBrowser1.Stop();
                OpenCreateIssueDialog();
            }
            else
            {
                this.waitForLoginCompletedPreviousUrl = docUrl;
            }
        }

        public void SetDescription(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (logging)
            {
                logger.Debug("SetDescription: Navigating to: " + webBrowser1.Url.ToString());
            }

            // Unsubscribed first so a reload or sign-in started below does not call this handler
            // twice for the next document.
            this.webBrowser1.DocumentCompleted -=
                new WebBrowserDocumentCompletedEventHandler(SetDescription);
            HtmlElement desc = webBrowser1.Document.GetElementById("description");
            HtmlElement submit = webBrowser1.Document.GetElementById("issue-create-submit");
            // Both the description field and the create button must be present; their absence is
            // taken as the create page not having loaded.
            if (desc != null && submit != null)
            {
                // Subscribed before the click so the document produced by the submit is handled by
                // the next step.
                this.webBrowser1.DocumentCompleted +=
                    new WebBrowserDocumentCompletedEventHandler(SetSummaryAndCustomfields);

                // Only the description is filled here; summary and custom fields are set on the
                // page the submit returns.
                desc.SetAttribute("value", fields.Description);
                submit.InvokeMember("click");
            }
            else
            {
                if (this.userProperties.getJiraDeploymentType().Equals("Cloud"))
                {
                    if (logging)
                    {
                        logger.Debug("SetDescription: Go to Cloud Login Page");
                    }
                    OpenJiraCloudLoginPage();
                }
                else
                {
                    if (logging)
                    {
                        logger.Debug("SetDescription: Reload Create Issue Dialog");
                    }
                    // Sometime the create issue dialog cannot be displayed, e.g., we saw SSL issues.
                    // So we try again if that's the case.
                    ReloadCreateIssueDialogOnce("SetDescription");
                }
            }
        }

        public void SetSummaryAndCustomfields(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (logging)
            {
                logger.Debug("SetSummaryAndCustomsfields: Navigating to: " + webBrowser1.Url.ToString());
            }

            // Unsubscribed at once; the handler for the user's own submit is added only at the end
            // of this method.
            this.webBrowser1.DocumentCompleted -=
                    new WebBrowserDocumentCompletedEventHandler(SetSummaryAndCustomfields);
            try
            {

                if (webBrowser1.Document.GetElementById("summary") != null)
                {
                    webBrowser1.Document.GetElementById("summary").SetAttribute("value", fields.Summary);
                }

                // Hides every div whose class name contains "error", case-insensitively, before
                // the form is shown to the user.
                foreach (HtmlElement item in webBrowser1.Document.GetElementsByTagName("div"))
                {
                    if (item.GetAttribute("className").ToLower().Contains("error"))
                    {
                        item.Style = "display: none;";
                    }
                }
            }
            catch
            {
                // Any exception while setting the summary triggers the single reload, which fills
                // the form anew. Only when the reload was used up already are custom fields and
                // the assignee still attempted on the current page.
                bool reloading = !this.reloadedCreateIssueDialog;
                ReloadCreateIssueDialogOnce("SetSummaryAndCustomfields");
                if (reloading)
                {
                    return;
                }
            }

            // Each custom field is set by element id independently; a missing element or bad value
            // is logged and the loop continues.
            foreach (RemoteClient.CustomField customField in fields.CustomField)
            {
                try{
                    // The field chosen in settings for date copying gets its value reformatted to
                    // the page's date-picker format; others are written as given.
                    if (customField.Id.Equals(this.userProperties.getCopyDateToCFDate()) && !string.IsNullOrEmpty(customField.Value))
                    {
                        // Inserts a colon into the trailing offset so zzz can parse it, e.g. a
                        // value ending "+0200" now ends "+02:00".
                        string dateString = customField.Value.Insert(customField.Value.Length - 2, ":");
                        string sourceFormat = "yyyy-MM-ddTHH\\:mm\\:ss.fffzzz";
                        string targetFormat = GetDatePickerFormat();
                        // The page format's "a" AM/PM letter becomes .NET's "tt"; the default
                        // "d/MMM/yy h:mm tt" already uses tt and is unchanged.
                        targetFormat = targetFormat.Replace("a", "tt");
                        // ParseExact with an offset converts the time to the machine's local time
                        // before it is formatted for the page.
                        DateTime lastDate = DateTime.ParseExact(dateString, sourceFormat, CultureInfo.InvariantCulture);
                        webBrowser1.Document.GetElementById(customField.Id).SetAttribute("value", lastDate.ToString(targetFormat, CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        webBrowser1.Document.GetElementById(customField.Id).SetAttribute("value", customField.Value);
                    }
                }
                catch
                {
                    if (logging)
                    {
                        logger.Debug("SetSummaryAndCustomsfields: Could not set field with ID " + customField.Id);
                    }
                }
             }

            if (assignToUser)
            {
                // Cloud assigns through the page's assign-to-me control; other deployments write
                // the user name into both assignee inputs, whichever exists.
                if (this.userProperties.getJiraDeploymentType().Equals("Cloud"))
                {
                    if (webBrowser1.Document.GetElementById("assign-to-me-trigger") != null)
                    {
                        webBrowser1.Document.GetElementById("assign-to-me-trigger").InvokeMember("click");
                    }
                }
                else
                {
                    if (webBrowser1.Document.GetElementById("assignee") != null)
                    {
                        webBrowser1.Document.GetElementById("assignee").SetAttribute("value", jiraUsername);
                    }
                    if (webBrowser1.Document.GetElementById("assignee-field") != null)
                    {
                        webBrowser1.Document.GetElementById("assignee-field").SetAttribute("value", jiraUsername);
                    }
                }
            }

            // Page chrome is hidden before the form becomes visible, so the user sees only the
            // filled form.
            HideContent();
            webBrowser1.Visible = true;
            webBrowser1.ScriptErrorsSuppressed = true;
            // Hooked on the current document so script errors on the form page are swallowed
            // instead of shown.
            webBrowser1.Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error);
            // The next document after the user submits the form is judged by
            // CheckPageAfterFormSubmit.
            this.webBrowser1.DocumentCompleted +=
                new WebBrowserDocumentCompletedEventHandler(this.CheckPageAfterFormSubmit);
        }
        /*
         *Gets the date format used in the JIRA-Server for entering the DueDate
         */
        private string GetDatePickerFormat()
        {
            // If several meta tags match, the content of the last one wins.
            string format = DEFAULT_DATE_PICKER_FORMAT;

            foreach (HtmlElement meta in webBrowser1.Document.GetElementsByTagName("meta"))
            {
                if (meta.GetAttribute("name").Equals("ajs-date-complete"))
                {
                    format = meta.GetAttribute("content");
                }
            }
            return format;
        }

        private void ReloadCreateIssueDialogOnce(string methodName)
        {
            // The flag is set before reopening, so a second failure from either caller only logs.
            if (!this.reloadedCreateIssueDialog)
            {
                this.reloadedCreateIssueDialog = true;
                OpenCreateIssueDialog();
            }

            if (logging)
            {
                logger.Debug(methodName + ": Could not set description. Probably CreateIssue page could not be displayed (SSL issue, Jira license, ...)");
            }
        }

        private void HideContent()
        {
            // Debug mode leaves the whole page visible.
            if (!debug)
            {
                List<string> controlIds = new List<string>();
                controlIds.Add("header");
                controlIds.Add("footer");
                controlIds.Add("issue-create-cancel");
                controlIds.Add("navigation-app");
                foreach (string id in controlIds)
                {
                    HtmlElement controlToHide = webBrowser1.Document.GetElementById(id);
                    if (controlToHide != null)
                    {
                        controlToHide.Style = "display: none;";
                    }
                }

                
                foreach (HtmlElement head in webBrowser1.Document.GetElementsByTagName("header"))
                {
                    string headClass = head.GetAttribute("className");
                    // Only a header whose class is exactly "aui-page-header" is hidden.
                    if (!string.IsNullOrEmpty(headClass) && headClass.Equals("aui-page-header"))
                    {
                        head.Style = "display:none";
                    }
                };

                string[] blockedAnchorStyleNames = new[] { "popup-trigger", "issue-picker-popup", "help-lnk"} ;
                HtmlElementCollection elementsByLink = webBrowser1.Document.GetElementsByTagName("a");
                if (elementsByLink != null) {
                    foreach (HtmlElement item in elementsByLink){
                        string itemClassName = item.GetAttribute("className");
                        // The whole class attribute must equal one listed name: "help-lnk" is
                        // hidden, "help-lnk extra" is not.
                        if (!string.IsNullOrEmpty(itemClassName) && blockedAnchorStyleNames.Contains(itemClassName))
                        {
                             item.Style = "display:none";
                        }
                    } 
                };
            }
        }

        private void HideElementsByClass(HtmlDocument doc, string className)
        {
            // Unlike HideContent, this matches a class substring on every element of the document.
            foreach (HtmlElement item in doc.All)
            {
                if (item.GetAttribute("className").Contains(className))
                {
                    item.Style = "display: none;";
                }
            }
        }

        public void CheckPageAfterFormSubmit(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.webBrowser1.DocumentCompleted -=
                    new WebBrowserDocumentCompletedEventHandler(CheckPageAfterFormSubmit);

            if (logging)
            {
                logger.Debug("CheckPageAfterFormSubmit: " + webBrowser1.Url.ToString());
            }

            // Hidden while the outcome is decided; shown again only if the create page is still
            // open.
            this.webBrowser1.Visible = false;

            // Still on the create page, for example after a rejected submit: the form is tidied
            // and shown again, and this handler waits for the next submit.
            if (webBrowser1.Url.ToString().StartsWith(this.jiraUrl + "/secure/CreateIssue"))
            {
                if (logging)
                {
                    logger.Debug("CheckPageAfterFormSubmit: URL starts with /secure/CreateIssue");
                }
                HideContent();
                this.webBrowser1.Visible = true;
                this.webBrowser1.DocumentCompleted +=
                        new WebBrowserDocumentCompletedEventHandler(CheckPageAfterFormSubmit);
            }
            else if (webBrowser1.Url.ToString().StartsWith(this.jiraUrl + "/browse/"))
            {
                if (logging)
                {
                    logger.Debug("CheckPageAfterFormSubmit: URL starts with /browse, close window and cleanup");
                }
                // The issue key is the last URL segment, e.g. ".../browse/ABC-12" gives "ABC-12".
                NotifyCreateIssueDialogAboutIssueCreation(webBrowser1.Url.ToString().Split('/').Last());
                CleanupAndClose();
            }
            else if (webBrowser1.Url.ToString().StartsWith(this.jiraUrl + "/i#browse/"))
            {
                if (logging)
                {
                    logger.Debug("CheckPageAfterFormSubmit: URL starts with /i#browse, close window and cleanup");
                }
                NotifyCreateIssueDialogAboutIssueCreation(webBrowser1.Url.ToString().Split('/').Last());
                // Wait until page is current URL shows about:blank - that means view restore is done,
                // otherwise message box window will not be visible (because of browser window is visible).
                this.webBrowser1.Navigated += new WebBrowserNavigatedEventHandler(WebBrowser1_Navigated);
                // Closing waits for WebBrowser1_Navigated, which fires after going back.
                this.webBrowser1.GoBack();
            }
            else
            {
                if (logging)
                {
                    logger.Debug("CheckCurrentPage: URL is " + webBrowser1.Url.ToString() + ", closing window and cleanup");
                }
                // Any other URL ends the flow without reporting an issue.
                CleanupAndClose();
            }
        }

        private void WebBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Removed first so a later navigation cannot close the form a second time.
            this.webBrowser1.Navigated -= new WebBrowserNavigatedEventHandler(WebBrowser1_Navigated);
            CleanupAndClose();
        }

        void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            if (logging)
            {
                logger.Error(" Window_Error: JavaScript error occured, supressing it and continue.");
            }
            // Ignore the error and suppress the error dialog box.
            e.Handled = true;
        }

        private void NotifyCreateIssueDialogAboutIssueCreation(string issueLink)
        {
            // Notify the parent about issue creation with Jira key
            ((CreateIssueDialog)this.Owner).IssueHasBeenCreatedByBrowser(issueLink);
        }

        private void CleanupAndClose()
        {
            // A pending step of the cloud sign-in would tick on the closed browser.
            if (dispatcherTimer != null)
            {
                dispatcherTimer.Stop();
            }
            this.webBrowser1.Stop();
            this.Hide();
            this.Close();
        }

        private void CreateIssueBrowser_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing by the user also goes through CleanupAndClose, so a pending timer step is
            // stopped.
            CleanupAndClose();
        }

        private void RegisterJsFunction(string function)
        {
            var doc = webBrowser1.Document;
            if (doc != null)
            {
                // The script is appended to the first head element of the current document.
                var head = doc.GetElementsByTagName("head")[0];
                var script = doc.CreateElement("script");

                if(script != null)
                {
                    // The script text is set through the MSHTML interface of the created element
                    // before it is added to the page.
                    mshtml.IHTMLScriptElement element = (mshtml.IHTMLScriptElement)script.DomElement;
                    element.text = function;
                    head.AppendChild(script);
                }
            }
        }

        private void InvokeJsFunction(string functionName)
        {
            Action safeAction = delegate
            {
                var doc = webBrowser1.Document;
                if (doc != null)
                    {
                    doc.InvokeScript(functionName);
                }
            };
            // Document access must run on the control's UI thread, so calls from other threads are
            // marshalled with Invoke.
            if(InvokeRequired)
            {
                Invoke(safeAction);
            }
            else
            {
                safeAction();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on explicit disposal, then lets the base form
            // release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateIssueBrowser));
            this.webBrowser1 = new O2JWebBrowser();
            this.SuspendLayout();
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.Name = "webBrowser1";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser1);
            this.Name = "CreateIssueBrowser";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CreateIssueBrowser_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
