/*
 * Keeps the add-in's settings as named user properties on one Outlook storage item in the default
 * Inbox, reached through a single shared instance. initializeProperties must run before anything
 * else. It finds or creates the item by its subject, adds any missing text or yes/no property,
 * sets a few yes/no ones to true when they are first added, and saves only if something was added.
 * Each getter and setter after it reads or writes one property through the shared storageItem
 * field. Setters change the item only in memory, and saveStorageItem writes it back. If the item
 * cannot be opened, the user sees an error box and storageItem stays null on a first call.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using System.Linq;
using NLog;

// https://docs.microsoft.com/de-de/office/vba/outlook/how-to/other/store-custom-information
namespace outlook2jira
{
    /// <summary>
    /// Sealed with a private constructor, so _instance is the only object. Every caller shares the
    /// same storageItem and therefore the same unsaved changes.
    /// </summary>
    public sealed class StorageItemHandler
    {
        /// <summary>
        /// Static, but assigned in the instance constructor, which runs once when _instance is
        /// built during type initialization.
        /// </summary>
        private static Logger logger;
        /// <summary>
        /// Created eagerly when the type is first touched, so Instance needs no locking or null
        /// check.
        /// </summary>
        private static readonly StorageItemHandler _instance = new StorageItemHandler();
        /// <summary>
        /// Null until initializeProperties opens the item. Every accessor below dereferences it
        /// without a check; only saveStorageItem tests it for null.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.StorageItem storageItem = null;
        private const string STORAGE_IDENTIFIER = "outlook2jira.settings";
        /// <summary>
        /// The string values, not the constant names, are the keys persisted on the item. For
        /// example, apiToken and thumbnailAttribute differ from their constant names. Editing a
        /// value makes initializeProperties create a new empty property, and the value stored under
        /// the old key is never read again.
        /// </summary>
        private const string PROPERTY_TEXT_JIRA_URL = "jiraUrl";
        private const string PROPERTY_TEXT_JIRA_USERNAME = "jiraUsername";
        private const string PROPERTY_TEXT_JIRA_PASSWORD = "jiraPassword";
        private const string PROPERTY_TEXT_PROJECT_MAPPING = "projectMapping";
        private const string PROPERTY_TEXT_DEFAULT_ISSUETYPE = "defaultIssueType";
        private const string PROPERTY_BOOL_HEADER_INFORMATION = "headerInformation";
        private const string PROPERTY_BOOL_DISPLAY_CONFIRMATION = "displayConfirmation";
        private const string PROPERTY_BOOL_DISPLAY_CONFIRMATION_COMMENT = "displayConfirmationComment";
        private const string PROPERTY_BOOL_DISPLAY_EMBEDDED_BROWSER = "displayEmbeddedBrowser";
        private const string PROPERTY_BOOL_ASSIGN_TO_USER = "assignToUser";
        private const string PROPERTY_BOOL_LOGGING = "logging";
        private const string PROPERTY_BOOL_DEBUGGING = "debugging";
        private const string PROPERTY_BOOL_USE_DEFAULT_ISSUETYPE = "useDefaultIssueType";
        private const string PROPERTY_BOOL_USE_DEFAULT_ISSUE_KEY_PATTERN = "useDefaultIssueKeyPattern";
        private const string PROPERTY_BOOL_USE_CUSTOM_ISSUE_KEY_PATTERN = "useCustomIssueKeyPattern";
        private const string PROPERTY_TEXT_CUSTOM_ISSUE_KEY_PATTERN = "customIssueKeyPattern";
        private const string PROPERTY_BOOL_USE_THUMBNAIL_ATTRIBUTE = "thumbnailAttribute";
        private const string PROPERTY_BOOL_ADD_TIMESTAMP_TO_ATTACHMENT_FILENAME = "addTimestampToAttachmentFilename";
        private const string PROPERTY_BOOL_PRESELECT_ATTACHMENTS = "preselectAttachments";
        private const string PROPERTY_BOOL_PRESELECT_ATTACHMENTS_IMAGES = "preselectAttachmentsImagesOnly";
        private const string PROPERTY_BOOL_PRESELECT_ATTACHMENTS_OTHER_THAN_IMAGES = "preselectAttachmentsAllOther";
        private const string PROPERTY_BOOL_JEMH = "jemh";
        private const string PROPERTY_TEXT_JEMH_DEFAULT_PROFILE_ID = "jemhDefaultProfileId";
        private const string PROPERTY_BOOL_ADD_MAIL_AS_ATTACHMENT = "addMailAsAttachment";
        private const string PROPERTY_TEXT_ADD_MAIL_AS_ATTACHMENT_MAIL_FORMAT = "addMailAsAttachmentMailFormat";
        private const string PROPERTY_TEXT_ADD_MAIL_AS_ATTACHMENT_FILE_NAME = "addMailAsAttachmentFileName";
        private const string PROPERTY_BOOL_DO_NOT_ADD_DESCRIPTION = "doNotAddDescription";
        private const string PROPERTY_BOOL_DISABLE_WIKIFY = "disableWikify";
        private const string PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_SENDER = "mailAdressToCFSender";
        private const string PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_RECIPIENT = "mailAdressToCFRecipient";
        private const string PROPERTY_TEXT_COPY_DATE_TO_CF_DATE = "dateToCFDate";
        private const string PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_CC = "mailAdressToCFCc";
        private const string PROPERTY_TEXT_JIRA_VERSION = "jiraVersion";
        private const string PROPERTY_TEXT_JIRA_DEPLOYMENT_TYPE = "jiraDeploymentType";
        private const string PROPERTY_TEXT_JIRA_API_TOKEN = "apiToken";
        private const string PROPERTY_BOOL_JIRA_CLOUD = "jiraCloud";
        private const string PROPERTY_TEXT_OUTLOOK_INTEGRATION_APP_VERSION = "outlookIntegrationAppVersion";
        /// <summary>
        /// Read and written by the accessors named ...ForCommentsDisabled at the end of the class;
        /// the stored key itself carries no inversion.
        /// </summary>
        private const string PROPERTY_BOOL_AUTO_SEARCH_FOR_ISSUES_ADD_COMMENT = "autoSearchForIssuesAddComment";

        /// <summary>
        /// Each key here is created as an olText property when missing. A text key left out of this
        /// list is never created, so its getter would find no property to read.
        /// </summary>
        private string[] textProperties = new string[]
            {
                PROPERTY_TEXT_JIRA_URL, PROPERTY_TEXT_JIRA_USERNAME, PROPERTY_TEXT_JIRA_PASSWORD, PROPERTY_TEXT_PROJECT_MAPPING,
                PROPERTY_TEXT_DEFAULT_ISSUETYPE, PROPERTY_TEXT_CUSTOM_ISSUE_KEY_PATTERN, PROPERTY_TEXT_JEMH_DEFAULT_PROFILE_ID,
                PROPERTY_TEXT_ADD_MAIL_AS_ATTACHMENT_MAIL_FORMAT, PROPERTY_TEXT_ADD_MAIL_AS_ATTACHMENT_FILE_NAME, 
                PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_SENDER, PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_RECIPIENT,
                PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_CC, PROPERTY_TEXT_COPY_DATE_TO_CF_DATE, PROPERTY_TEXT_JIRA_VERSION,
                PROPERTY_TEXT_JIRA_DEPLOYMENT_TYPE, PROPERTY_TEXT_JIRA_API_TOKEN, PROPERTY_TEXT_OUTLOOK_INTEGRATION_APP_VERSION
            };
        /// <summary>
        /// Each key here is created as an olYesNo property when missing. The bool getters cast the
        /// value directly, so every key they use must appear in this list.
        /// </summary>
        private string[] boolProperties = new string[]
            {
                PROPERTY_BOOL_HEADER_INFORMATION, PROPERTY_BOOL_DISPLAY_CONFIRMATION, PROPERTY_BOOL_DISPLAY_CONFIRMATION_COMMENT,
                PROPERTY_BOOL_DISPLAY_EMBEDDED_BROWSER, PROPERTY_BOOL_ASSIGN_TO_USER, PROPERTY_BOOL_LOGGING,
                PROPERTY_BOOL_DEBUGGING, PROPERTY_BOOL_USE_DEFAULT_ISSUETYPE, PROPERTY_BOOL_USE_DEFAULT_ISSUE_KEY_PATTERN, PROPERTY_BOOL_USE_CUSTOM_ISSUE_KEY_PATTERN, 
                PROPERTY_BOOL_USE_THUMBNAIL_ATTRIBUTE, PROPERTY_BOOL_ADD_TIMESTAMP_TO_ATTACHMENT_FILENAME, PROPERTY_BOOL_PRESELECT_ATTACHMENTS,
                PROPERTY_BOOL_PRESELECT_ATTACHMENTS_IMAGES, PROPERTY_BOOL_PRESELECT_ATTACHMENTS_OTHER_THAN_IMAGES, PROPERTY_BOOL_JEMH, 
                PROPERTY_BOOL_ADD_MAIL_AS_ATTACHMENT, PROPERTY_BOOL_DO_NOT_ADD_DESCRIPTION, PROPERTY_BOOL_DISABLE_WIKIFY,
                PROPERTY_BOOL_JIRA_CLOUD, PROPERTY_BOOL_AUTO_SEARCH_FOR_ISSUES_ADD_COMMENT
            };
        /// <summary>
        /// Consulted only at the moment a property is first added, so a false already saved by the
        /// user is never overwritten. A key listed here but absent from boolProperties is never
        /// looked at.
        /// </summary>
        private string[] boolPropertiesInitializeToTrue = new string[]
            {
                PROPERTY_BOOL_USE_DEFAULT_ISSUE_KEY_PATTERN, PROPERTY_BOOL_USE_THUMBNAIL_ATTRIBUTE,
                PROPERTY_BOOL_ADD_TIMESTAMP_TO_ATTACHMENT_FILENAME, PROPERTY_BOOL_PRESELECT_ATTACHMENTS,
                PROPERTY_BOOL_PRESELECT_ATTACHMENTS_IMAGES
            };

        /// <summary>
        /// Returns the one shared object. Call initializeProperties on it once with the running
        /// application before using any getter or setter.
        /// </summary>
        public static StorageItemHandler Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Private, so no second handler with its own storageItem can exist.
        /// </summary>
        private StorageItemHandler()
        {
            logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Opens the settings item, then makes sure every key in textProperties and boolProperties
        /// exists on it. Properties already present keep their values, so calling this on each
        /// start is harmless. Any change to the item is saved before returning.
        /// </summary>
        internal void initializeProperties(_Application outlookApp)
        {
            // Declared outside the try only so the assignment inside can fail without leaving a
            // half-set local in scope later.
            Folder folder = null;
            try
            {
                // The session's default Inbox is cast to Folder. A failure here, including an
                // invalid cast or an unavailable mailbox, goes to the catch just like a failure of
                // GetStorage.
                folder = (Folder)outlookApp.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
                // The lookup by subject finds the item again on every start by the fixed
                // STORAGE_IDENTIFIER text. Changing that constant makes existing users lose their
                // stored settings, because a fresh item with defaults is used instead.
                storageItem = folder.GetStorage(STORAGE_IDENTIFIER, OlStorageIdentifierType.olIdentifyBySubject);
            }
            catch (System.Exception)
            {
                // Shown on the UI thread in a modal box, so startup pauses until the user
                // confirms.
                MessageBox.Show("Unfortunately, the Add-In 'Outook Integration for JIRA' cannot be started because the configuration of the Add-In cannot be stored in your primary mailbox." +
                    "Please read the FAQ section of our documentation to fix this issue: https://docs.example/addin/ " +
                    "However, this error only occurs in very rare cases. We know about it and we would be pleased if you could rise a support ticket. " +
                    "So we know how many are affected by this. Thank you very much.", "Error",
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Leaves storageItem untouched and adds no properties. On a first call it stays
                // null, and later accessor calls have no item to work on.
                return;
            }
            // Set when at least one property is added, so the item is written only on a first
            // start or after new keys appear in the lists.
            bool changed = false;
            foreach (String property in textProperties)
            {
                // Find returns null for a name not yet on the item, so only missing keys are
                // added. Values already stored survive every start.
                if (storageItem.UserProperties.Find(property) == null)
                {
                    // The last argument false adds the property to this item only, not to the
                    // Inbox folder's field list.
                    storageItem.UserProperties.Add(property, OlUserPropertyType.olText, false);
                    changed = true;
                }
            }
            foreach (String property in boolProperties)
            {
                if (storageItem.UserProperties.Find(property) == null)
                {
                    // A newly added yes/no property starts as false unless the next check turns it
                    // on.
                    storageItem.UserProperties.Add(property, OlUserPropertyType.olYesNo, false);
                    if (boolPropertiesInitializeToTrue.Contains(property))
                    {
                        // Set through the indexer right after Add. For example,
                        // preselectAttachments is added and becomes true, while jemh is added and
                        // stays false.
                        storageItem.UserProperties[property].Value = true;
                    }
                    changed = true;
                }
            }
            // Example: after a new key is added to boolProperties, the first start adds it and
            // saves once. The next start finds every key, leaves changed false and skips the save.
            if (changed)
            {
                saveStorageItem();
            }
        }

        /// <summary>
        /// Writes all pending setter changes at once. Callers change several settings and then call
        /// this a single time to persist them.
        /// </summary>
        public void saveStorageItem()
        {
            // Guards the case where initializeProperties returned early, so saving before a
            // successful start does nothing.
            if (storageItem != null)
            {
                storageItem.Save();
            }
        }

        #region TEXT
        /// <summary>
        /// Converts the stored value with ToString. A property just created by initializeProperties
        /// holds no user text until a setter runs.
        /// </summary>
        public String getJiraUrl()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_JIRA_URL].Value.ToString();
        }

        /// <summary>
        /// Changes the item only in memory. The value is lost unless saveStorageItem is called
        /// before Outlook discards the item.
        /// </summary>
        public void setJiraUrl(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_JIRA_URL].Value = value;
        }

        public String getJiraUsername()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_JIRA_USERNAME].Value.ToString();
        }

        public void setJiraUsername(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_JIRA_USERNAME].Value = value;
        }

        /// <summary>
        /// Same read pattern as the other text getters; the value is stored and returned as
        /// entered, with no transformation in this class.
        /// </summary>
        public String getJiraPassword()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_JIRA_PASSWORD].Value.ToString();
        }

        public void setJiraPassword(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_JIRA_PASSWORD].Value = value;
        }

        /// <summary>
        /// The whole mapping is kept as one string; nothing in this class parses or validates it.
        /// </summary>
        public String getProjectMapping()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_PROJECT_MAPPING].Value.ToString();
        }

        public void setProjectMapping(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_PROJECT_MAPPING].Value = value;
        }

        public String getDefaultIssueType()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_DEFAULT_ISSUETYPE].Value.ToString();
        }

        public void setDefaultIssueType(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_DEFAULT_ISSUETYPE].Value = value;
        }

        /// <summary>
        /// Stored and returned whether or not isUseCustomIssueKeyPattern is true; choosing which
        /// pattern applies is left to callers.
        /// </summary>
        public String getCustomIssueKeyPattern()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_CUSTOM_ISSUE_KEY_PATTERN].Value.ToString();
        }

        public void setCustomIssueKeyPattern(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_CUSTOM_ISSUE_KEY_PATTERN].Value = value;
        }

        /// <summary>
        /// Paired with isJEMHActivated, but read independently; the flag does not affect what this
        /// returns.
        /// </summary>
        public String getJEMHDefaultProfileId()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_JEMH_DEFAULT_PROFILE_ID].Value.ToString();
        }

        public void setJEMHDefaultProfileId(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_JEMH_DEFAULT_PROFILE_ID].Value = value;
        }

        public String getAddMailAsAttachmentMailFormat()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_ADD_MAIL_AS_ATTACHMENT_MAIL_FORMAT].Value.ToString();
        }

        public void setAddMailAsAttachmentMailFormat(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_ADD_MAIL_AS_ATTACHMENT_MAIL_FORMAT].Value = value;
        }

        public String getAddMailAsAttachmentFileName()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_ADD_MAIL_AS_ATTACHMENT_FILE_NAME].Value.ToString();
        }

        public void setAddMailAsAttachmentFileName(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_ADD_MAIL_AS_ATTACHMENT_FILE_NAME].Value = value;
        }

        public String getCopyMailAddressToCFSender()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_SENDER].Value.ToString();
        }

        public void setCopyMailAddressToCFSender(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_SENDER].Value = value;
        }

        public String getCopyMailAddressToCFRecipient()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_RECIPIENT].Value.ToString();
        }

        public void setCopyMailAddressToCFRecipient(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_RECIPIENT].Value = value;
        }

        public String getCopyMailAddressToCFCc()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_CC].Value.ToString();
        }

        public void setCopyMailAddressToCFCc(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_COPY_MAILADDRESS_TO_CF_CC].Value = value;
        }

        public String getCopyDateToCFDate()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_COPY_DATE_TO_CF_DATE].Value.ToString();
        }

        public void setCopyDateToCFDate(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_COPY_DATE_TO_CF_DATE].Value = value;
        }

        public String getJiraVersion()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_JIRA_VERSION].Value.ToString();
        }

        public void setJiraVersion(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_JIRA_VERSION].Value = value;
        }

        /// <summary>
        /// Kept apart from the jiraCloud yes/no property; neither value is derived from the other
        /// here.
        /// </summary>
        public String getJiraDeploymentType()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_JIRA_DEPLOYMENT_TYPE].Value.ToString();
        }

        public void setJiraDeploymentType(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_JIRA_DEPLOYMENT_TYPE].Value = value;
        }

        /// <summary>
        /// Stored under the key apiToken, which differs from the constant name; callers should go
        /// through this accessor rather than the raw key.
        /// </summary>
        public String getJiraApiToken()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_JIRA_API_TOKEN].Value.ToString();
        }

        public void setJiraApiToken(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_JIRA_API_TOKEN].Value = value;
        }

        /// <summary>
        /// Like every text property, this starts empty on a first start and holds only what a
        /// setter last wrote and saved.
        /// </summary>
        public String getOutlookIntegrationAppVersion()
        {
            return storageItem.UserProperties[PROPERTY_TEXT_OUTLOOK_INTEGRATION_APP_VERSION].Value.ToString();
        }

        public void setOutlookIntegrationAppVersion(String value)
        {
            storageItem.UserProperties[PROPERTY_TEXT_OUTLOOK_INTEGRATION_APP_VERSION].Value = value;
        }
        #endregion

        #region BOOL
        /// <summary>
        /// Unboxes the stored value with a cast. The property was created as olYesNo, so it holds a
        /// bool, and it is false unless the key is in boolPropertiesInitializeToTrue.
        /// </summary>
        public bool isHeaderInformation()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_HEADER_INFORMATION].Value;
        }

        /// <summary>
        /// Like the text setters, this changes the item in memory only; saveStorageItem persists
        /// it.
        /// </summary>
        public void setHeaderInformation(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_HEADER_INFORMATION].Value = value;
        }

        public bool isDisplayConfirmation()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_DISPLAY_CONFIRMATION].Value;
        }

        public void setDisplayConfirmation(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_DISPLAY_CONFIRMATION].Value = value;
        }

        public bool isDisplayConfirmationComment()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_DISPLAY_CONFIRMATION_COMMENT].Value;
        }

        public void setDisplayConfirmationComment(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_DISPLAY_CONFIRMATION_COMMENT].Value = value;
        }

        public bool isDisplayEmbeddedBrowser()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_DISPLAY_EMBEDDED_BROWSER].Value;
        }

        public void setDisplayEmbeddedBrowser(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_DISPLAY_EMBEDDED_BROWSER].Value = value;
        }

        public bool isAssignToUser()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_ASSIGN_TO_USER].Value;
        }

        public void setAssignToUser(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_ASSIGN_TO_USER].Value = value;
        }

        public bool isLogging()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_LOGGING].Value;
        }

        public void setLogging(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_LOGGING].Value = value;
        }

        /// <summary>
        /// Read on demand from the item each time; this class keeps no cached copy, so a set is
        /// visible to the next get at once.
        /// </summary>
        public bool isDebug()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_DEBUGGING].Value;
        }

        public void setDebug(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_DEBUGGING].Value = value;
        }

        public bool isUseDefaultIssueType()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_USE_DEFAULT_ISSUETYPE].Value;
        }

        public void setUseDefaultIssueType(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_USE_DEFAULT_ISSUETYPE].Value = value;
        }

        /// <summary>
        /// Starts true on first creation because the key is in boolPropertiesInitializeToTrue.
        /// </summary>
        public bool isUseDefaultIssueKeyPattern()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_USE_DEFAULT_ISSUE_KEY_PATTERN].Value;
        }

        public void setUseDefaultIssueKeyPattern(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_USE_DEFAULT_ISSUE_KEY_PATTERN].Value = value;
        }

        /// <summary>
        /// Independent of isUseDefaultIssueKeyPattern. Both flags can be true or false together,
        /// because nothing here keeps them exclusive.
        /// </summary>
        public bool isUseCustomIssueKeyPattern()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_USE_CUSTOM_ISSUE_KEY_PATTERN].Value;
        }

        public void setUseCustomIssueKeyPattern(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_USE_CUSTOM_ISSUE_KEY_PATTERN].Value = value;
        }

        /// <summary>
        /// Stored under thumbnailAttribute and starts true on first creation.
        /// </summary>
        public bool isUseThumbnailAttribute()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_USE_THUMBNAIL_ATTRIBUTE].Value;
        }

        public void setUseThumbnailAttribute(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_USE_THUMBNAIL_ATTRIBUTE].Value = value;
        }

        /// <summary>
        /// Starts true on first creation; a user's later false is kept because initializeProperties
        /// adds only missing keys.
        /// </summary>
        public bool isAddTimestampToAttachmentFilename()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_ADD_TIMESTAMP_TO_ATTACHMENT_FILENAME].Value;
        }

        public void setAddTimestampToAttachmentFilename(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_ADD_TIMESTAMP_TO_ATTACHMENT_FILENAME].Value = value;
        }

        /// <summary>
        /// Starts true, as does isPreselectAttachmentsImages, so a first start preselects images
        /// but not other attachments.
        /// </summary>
        public bool isPreselectAttachments()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_PRESELECT_ATTACHMENTS].Value;
        }

        public void setPreselectAttachments(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_PRESELECT_ATTACHMENTS].Value = value;
        }

        public bool isPreselectAttachmentsImages()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_PRESELECT_ATTACHMENTS_IMAGES].Value;
        }

        public void setPreselectAttachmentsImages(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_PRESELECT_ATTACHMENTS_IMAGES].Value = value;
        }

        /// <summary>
        /// Starts false on first creation; it is stored separately from the general preselect flag
        /// and the images flag.
        /// </summary>
        public bool isPreselectAttachmentsAllOther()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_PRESELECT_ATTACHMENTS_OTHER_THAN_IMAGES].Value;
        }

        public void setPreselectAttachmentsAllOther(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_PRESELECT_ATTACHMENTS_OTHER_THAN_IMAGES].Value = value;
        }

        /// <summary>
        /// Stored under the key jemh and starts false.
        /// </summary>
        public bool isJEMHActivated()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_JEMH].Value;
        }

        public void setJEMHActivated(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_JEMH].Value = value;
        }

        /// <summary>
        /// Starts false; the related format and file name text settings are stored whether or not
        /// this flag is set.
        /// </summary>
        public bool isAddMailAsAttachment()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_ADD_MAIL_AS_ATTACHMENT].Value;
        }

        public void setAddMailAsAttachment(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_ADD_MAIL_AS_ATTACHMENT].Value = value;
        }

        public bool isDoNotAddDescription()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_DO_NOT_ADD_DESCRIPTION].Value;
        }

        public void setDoNotAddDescription(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_DO_NOT_ADD_DESCRIPTION].Value = value;
        }

        public bool isWikifyDisabled()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_DISABLE_WIKIFY].Value;
        }

        public void setWikifyDisabled(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_DISABLE_WIKIFY].Value = value;
        }

        /// <summary>
        /// Starts false and is stored separately from getJiraDeploymentType.
        /// </summary>
        public bool isJiraCloud()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_JIRA_CLOUD].Value;
        }

        public void setJiraCloud(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_JIRA_CLOUD].Value = value;
        }

        /// <summary>
        /// Returns the stored value of autoSearchForIssuesAddComment unchanged, with no inversion.
        /// A first start leaves it false.
        /// </summary>
        public bool isAutoSearchForIssuesForCommentsDisabled()
        {
            return (bool)storageItem.UserProperties[PROPERTY_BOOL_AUTO_SEARCH_FOR_ISSUES_ADD_COMMENT].Value;
        }

        /// <summary>
        /// Writes the same autoSearchForIssuesAddComment key that the getter above reads, also
        /// without inversion.
        /// </summary>
        public void setAutoSearchForIssuesForCommentsDisabled(bool value)
        {
            storageItem.UserProperties[PROPERTY_BOOL_AUTO_SEARCH_FOR_ISSUES_ADD_COMMENT].Value = value;
        }
        #endregion
    }
}
