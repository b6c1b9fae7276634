using Microsoft.Office.Interop.Outlook;
using outlook2jira.RemoteClient;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace outlook2jira
{
    /// <summary>
    /// The rules that turn a mail into an issue's fields and attachments.
    /// </summary>
    public class O2JUtils
    {
        private static readonly string[] IMAGE_EXTENSIONS = new string[] { ".png", ".jpg", ".jpeg", ".gif", ".bmp" };
        // Outlook writes an inline image into a text body as e.g. [cid:image001.png@01DA53B2.5D1E1E20]
        private static readonly Regex INLINE_IMAGE = new Regex(@"\[cid:([^@\]]+)(@[^\]]*)?\]");
        private readonly ResourceManager resMan = new ResourceManager("outlook2jira.WinFormStrings", Assembly.GetExecutingAssembly());
        private readonly StorageItemHandler userProperties = StorageItemHandler.Instance;

        /// <summary>
        /// The add-in's own folder under the system's temp folder, made when missing.
        /// </summary>
        public string GetTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "outlook2jira");
            Directory.CreateDirectory(folder);
            return folder;
        }

        public string GetSendersMailAddressFromMailitem(MailItem mail)
        {
            return mail.SenderEmailAddress;
        }

        /// <summary>
        /// The mail's body, after a block of its header lines when headerInformation is set. Inline
        /// image references become Jira's image markup for the attachment under its suffixed name.
        /// </summary>
        public string generateDescription(bool headerInformation, MailItem mail, string attachmentSuffix)
        {
            StringBuilder description = new StringBuilder();
            if (headerInformation)
            {
                description.AppendLine("From: " + mail.SenderName + " <" + GetSendersMailAddressFromMailitem(mail) + ">");
                description.AppendLine("Sent: " + mail.ReceivedTime);
                description.AppendLine("To: " + mail.To);
                if (!string.IsNullOrEmpty(mail.CC))
                {
                    description.AppendLine("Cc: " + mail.CC);
                }
                description.AppendLine("Subject: " + mail.Subject);
                description.AppendLine();
            }
            string thumbnail = userProperties.isUseThumbnailAttribute() ? "|thumbnail" : "";
            description.Append(INLINE_IMAGE.Replace(mail.Body ?? "",
                match => "!" + getAttachmentNameWithSuffix(match.Groups[1].Value, attachmentSuffix) + thumbnail + "!"));
            return description.ToString();
        }

        /// <summary>
        /// The mail's attachments keyed 0, 1, 2… in their order, the index of each one's entry in
        /// the attachment list.
        /// </summary>
        public Dictionary<int, Attachment> getFilledAttachmentDictionary(Attachments attachments)
        {
            Dictionary<int, Attachment> attachmentDictionary = new Dictionary<int, Attachment>();
            // Outlook's collections count from 1.
            for (int i = 1; i <= attachments.Count; i++)
            {
                attachmentDictionary.Add(i - 1, attachments[i]);
            }
            return attachmentDictionary;
        }

        /// <summary>
        /// The suffix goes before the extension: "report.pdf" becomes "report_20240131_0915.pdf".
        /// </summary>
        public string getAttachmentNameWithSuffix(string fileName, string suffix)
        {
            return Path.GetFileNameWithoutExtension(fileName) + suffix + Path.GetExtension(fileName);
        }

        public bool preselectAttachment(string name)
        {
            if (!userProperties.isPreselectAttachments())
            {
                return false;
            }
            if (IMAGE_EXTENSIONS.Contains(Path.GetExtension(name).ToLowerInvariant()))
            {
                return userProperties.isPreselectAttachmentsImages();
            }
            return userProperties.isPreselectAttachmentsAllOther();
        }

        /// <summary>
        /// The Id of the project that the project mapping maps the sender to, else null. The
        /// mapping holds entries like "jane@example.com=SUP;example.org=OPS", matched against the
        /// whole address or its domain; the first match wins.
        /// </summary>
        public string preselectProject(List<Project> projects, string senderAddress)
        {
            string domain = senderAddress.Substring(senderAddress.IndexOf('@') + 1);
            foreach (string entry in userProperties.getProjectMapping().Split(';'))
            {
                string[] mapping = entry.Split('=');
                if (mapping.Length == 2 && (mapping[0].Trim().Equals(senderAddress, StringComparison.OrdinalIgnoreCase)
                    || mapping[0].Trim().Equals(domain, StringComparison.OrdinalIgnoreCase)))
                {
                    Project project = projects.Find(p => p.Key.Equals(mapping[1].Trim()));
                    return project == null ? null : project.Id;
                }
            }
            return null;
        }

        public void checkAllItemOfCheckListBox(ref CheckedListBox list, bool check)
        {
            for (int i = 0; i < list.Items.Count; i++)
            {
                list.SetItemChecked(i, check);
            }
        }

        /// <summary>
        /// A link line "[^name]" for each checked attachment that the description doesn't name yet.
        /// </summary>
        public string addMarkupForAttachments(CheckedListBox list, Dictionary<int, Attachment> attachments, string description, string suffix)
        {
            StringBuilder markup = new StringBuilder();
            foreach (int index in list.CheckedIndices)
            {
                string name = getAttachmentNameWithSuffix(attachments[index].FileName, suffix);
                if (!description.Contains(name))
                {
                    markup.Append(Environment.NewLine + "[^" + name + "]");
                }
            }
            return markup.ToString();
        }

        public string getFileNameOfMailAttachment(MailItem mail)
        {
            string name = userProperties.getAddMailAsAttachmentFileName();
            if (string.IsNullOrEmpty(name))
            {
                name = mail.Subject;
            }
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid, '_');
            }
            return name + ".eml";
        }

        public string addReferenceToMailAttachment(string description, CheckedListBox list, string filename)
        {
            string reference = "[^" + filename + "]";
            return description.Contains(reference) ? description : description + Environment.NewLine + reference;
        }

        /// <summary>
        /// Uploads the checked attachments (all of them when onlyChecked is false) to the issue under
        /// their suffixed names.
        /// </summary>
        public void AddAttachmentsToIssue(string issueKey, CheckedListBox list, Dictionary<int, Attachment> attachments, string suffix, bool onlyChecked)
        {
            IJiraRemoteClient remoteClient = new JiraRestClient();
            foreach (KeyValuePair<int, Attachment> entry in attachments)
            {
                if (!onlyChecked || list.GetItemChecked(entry.Key))
                {
                    string file = Path.Combine(GetTempFolder(), getAttachmentNameWithSuffix(entry.Value.FileName, suffix));
                    entry.Value.SaveAsFile(file);
                    uploadAndDelete(remoteClient, issueKey, file);
                }
            }
        }

        /// <summary>
        /// Uploads the mail itself as .eml, with its recipients and attachments.
        /// </summary>
        public void AddMailAsAttachment(string issueKey, MailItem mail)
        {
            string attachmentFolder = Path.Combine(GetTempFolder(), Guid.NewGuid().ToString());
            string emlFile = Path.Combine(GetTempFolder(), getFileNameOfMailAttachment(mail));
            try
            {
                using (System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage())
                {
                    message.From = new System.Net.Mail.MailAddress(GetSendersMailAddressFromMailitem(mail), mail.SenderName);
                    foreach (Recipient recipient in mail.Recipients)
                    {
                        if (recipient.Type == (int)OlMailRecipientType.olTo)
                        {
                            message.To.Add(new System.Net.Mail.MailAddress(recipient.Address, recipient.Name));
                        }
                        else if (recipient.Type == (int)OlMailRecipientType.olCC)
                        {
                            message.CC.Add(new System.Net.Mail.MailAddress(recipient.Address, recipient.Name));
                        }
                    }
                    message.Subject = mail.Subject;
                    message.Body = mail.Body;
                    int index = 0;
                    foreach (Attachment attachment in mail.Attachments)
                    {
                        // A folder of its own for each, as two attachments may have the same name.
                        string folder = Directory.CreateDirectory(Path.Combine(attachmentFolder, (index++).ToString())).FullName;
                        attachment.SaveAsFile(Path.Combine(folder, attachment.FileName));
                        message.Attachments.Add(new System.Net.Mail.Attachment(Path.Combine(folder, attachment.FileName)));
                    }
                    using (FileStream stream = File.Create(emlFile))
                    {
                        message.ToEMLStream(stream);
                    }
                }
            }
            catch (System.Exception e)
            {
                // E.g. a draft has no sender address, so the mail can't be written.
                showAttachmentFailed(emlFile, e);
                File.Delete(emlFile);
                return;
            }
            finally
            {
                if (Directory.Exists(attachmentFolder))
                {
                    Directory.Delete(attachmentFolder, true);
                }
            }
            uploadAndDelete(new JiraRestClient(), issueKey, emlFile);
        }

        /// <summary>
        /// A failed upload is shown with Jira's message; the temp file goes either way.
        /// </summary>
        private void uploadAndDelete(IJiraRemoteClient remoteClient, string issueKey, string file)
        {
            try
            {
                remoteClient.AddAttachment(issueKey, file);
            }
            catch (System.Exception e)
            {
                showAttachmentFailed(file, e);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private void showAttachmentFailed(string file, System.Exception e)
        {
            MessageBox.Show(String.Format(resMan.GetString("attachmentUploadFailed"), Path.GetFileName(file), e.Message),
                resMan.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
