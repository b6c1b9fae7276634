/*
 * Runs the path from an Outlook mail to a Jira issue, and then the O2JUtils helpers that path
 * relies on. The first test drives CreateIssueDialog against the Jira server that TestEnvironment
 * runs, and checks the stored fields and attachment files. The other tests call single helpers:
 * attachment name suffixes, attachment preselection, project mapping, the description text and the
 * attachment markup. All settings go through the shared StorageItemHandler.Instance. Tests such as
 * the preselection one expect the defaults to hold when they start.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;
using outlook2jira.RemoteClient;
using Xunit;

namespace outlook2jira.Tests
{
    public class CreateIssueTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of this class for each test, so each test gets its own
        /// environment and disposes of it through Dispose.
        /// </summary>
        private readonly TestEnvironment environment = new TestEnvironment();
        /// <summary>
        /// One instance is shared by the whole process, so each setter below changes the settings
        /// that the helpers and the dialog read.
        /// </summary>
        private readonly StorageItemHandler userProperties = StorageItemHandler.Instance;
        private readonly O2JUtils utils = new O2JUtils();

        public void Dispose()
        {
            environment.Dispose();
        }

        [Fact]
        public void MailBecomesAnIssueWithItsAttachmentsAndTheMailItself()
        {
            environment.SaveJiraSettings();
            userProperties.setProjectMapping("other.example.com=OPS;customer.example.com=SUP");
            userProperties.setAssignToUser(true);
            userProperties.setHeaderInformation(true);
            userProperties.setAddMailAsAttachment(true);
            userProperties.setCopyMailAddressToCFSender("customfield_10100");
            userProperties.setCopyMailAddressToCFRecipient("customfield_10101");
            userProperties.setCopyMailAddressToCFCc("customfield_10102");
            userProperties.setCopyDateToCFDate("customfield_10103");
            userProperties.saveStorageItem();
            // Going by the assertions, this mail has a Cc and the two attachments, image001.png
            // and report.pdf.
            MailItem mail = environment.WriteMail("Printer broken", true, true);

            using (CreateIssueDialog dialog = new CreateIssueDialog(mail))
            {
                dialog.Show();
                CheckedListBox attachments = TestEnvironment.Control<CheckedListBox>(dialog, "checkedListBoxAttachments");
                // Items are named like "report_20240131_0915.pdf". Taking 14 characters after
                // "report" gives the suffix "_20240131_0915", which all later names use.
                string suffix = attachments.Items[1].ToString().Substring("report".Length, "_yyyyMMdd_HHmm".Length);
                // The sender's domain customer.example.com is mapped to SUP, so the dialog
                // preselects SUP's id, 10000, and not OPS.
                Assert.Equal("10000", TestEnvironment.Control<ComboBox>(dialog, "comboBoxSelectProject").SelectedValue);
                // By default only the image is checked; the next line also checks the report, so
                // both get uploaded.
                Assert.Equal(new[] { "image001" + suffix + ".png" }, attachments.CheckedItems.Cast<string>());
                attachments.SetItemChecked(1, true);
                // Copy in the description's context menu copies the selection, and nothing without one.
                RichTextBox textBoxDescription = TestEnvironment.Control<RichTextBox>(dialog, "textBoxDescription");
                // Calling the protected OnMouseUp by reflection with the right button acts as a
                // right-click on the box before its context menu is used.
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(textBoxDescription, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0) });
                textBoxDescription.Select(0, 4);
                textBoxDescription.ContextMenu.MenuItems[1].PerformClick();
                textBoxDescription.Select(0, 0);
                // Copying again with an empty selection must leave the clipboard alone, so "From"
                // from the first copy is still there.
                textBoxDescription.ContextMenu.MenuItems[1].PerformClick();
                Assert.Equal("From", Clipboard.GetText());
                TestEnvironment.Control<Button>(dialog, "buttonCreateIssue").PerformClick();

                // SUP-1 is the first key that the new server gives out for project SUP.
                JObject fields = environment.Jira.Issues["SUP-1"];
                string description = (string)fields["description"];
                Assert.Equal("Printer broken", (string)fields["summary"]);
                Assert.StartsWith("From: Max Mustermann <max@customer.example.com>", description);
                // Images in the body stay inline as thumbnail markup, with the suffix in the name.
                Assert.Contains("!image001" + suffix + ".png|thumbnail!", description);
                // The report and the mail file are linked at the end, each on its own line, in
                // that order.
                Assert.EndsWith("[^report" + suffix + ".pdf]" + Environment.NewLine + "[^Printer broken.eml]", description);
                Assert.Equal("jdoe", (string)fields["assignee"]["name"]);
                Assert.Equal("max@customer.example.com", (string)fields["customfield_10100"]);
                Assert.Equal("Support Team; helpdesk@example.com", (string)fields["customfield_10101"]);
                Assert.Null(fields["customfield_10102"]);
                string date = (string)fields["customfield_10103"];
                // A value such as "2024-01-31T09:15:00.000+0100" has no colon in its offset.
                // Inserting one before the last two digits gives "+01:00", which the zzz pattern
                // can parse.
                Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d\.\d{3}[+-]\d{4}$", date);
                Assert.Equal(new DateTimeOffset(2024, 1, 31, 9, 15, 0, TimeSpan.FromHours(1)),
                    DateTimeOffset.ParseExact(date.Insert(date.Length - 2, ":"), "yyyy-MM-dd'T'HH:mm:ss.fffzzz", CultureInfo.InvariantCulture));
                // Ordinal sorting puts "Printer broken.eml" (uppercase P) ahead of the lowercase
                // names, so the expected order is fixed whatever the culture.
                Assert.Equal(new[] { "Printer broken.eml", "image001" + suffix + ".png", "report" + suffix + ".pdf" },
                    Directory.GetFiles(Path.Combine(environment.Jira.AttachmentFolder, "SUP-1")).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                // The uploaded .eml still carries the Cc header that the mail had.
                Assert.Contains("Cc: \"Erika Muster\" <erika@customer.example.com>",
                    File.ReadAllText(Path.Combine(environment.Jira.AttachmentFolder, "SUP-1", "Printer broken.eml")));
            }
        }

        [Fact]
        public void AttachmentNamesGetTheSuffixBeforeTheExtension()
        {
            // The suffix goes before the last dot only ("my.report.tar" becomes
            // "my.report_1.tar"), is appended when there is no dot, and an empty suffix leaves the
            // name unchanged.
            Assert.Equal("report_20240131_0915.pdf", utils.getAttachmentNameWithSuffix("report.pdf", "_20240131_0915"));
            Assert.Equal("my.report_1.tar", utils.getAttachmentNameWithSuffix("my.report.tar", "_1"));
            Assert.Equal("README_1", utils.getAttachmentNameWithSuffix("README", "_1"));
            Assert.Equal("report.pdf", utils.getAttachmentNameWithSuffix("report.pdf", ""));
        }

        [Fact]
        public void PreselectionFollowsTheImageAndOtherSettings()
        {
            // defaults: preselect on, images on, all other off
            Assert.True(utils.preselectAttachment("screen.PNG"));
            Assert.True(utils.preselectAttachment("photo.Jpeg"));
            Assert.False(utils.preselectAttachment("report.pdf"));
            userProperties.setPreselectAttachmentsImages(false);
            userProperties.setPreselectAttachmentsAllOther(true);
            Assert.False(utils.preselectAttachment("image.gif"));
            Assert.True(utils.preselectAttachment("report.pdf"));
            // Turning off the main switch overrides the all-other setting, so even the pdf is no
            // longer preselected.
            userProperties.setPreselectAttachments(false);
            Assert.False(utils.preselectAttachment("report.pdf"));
        }

        [Fact]
        public void ProjectMappingMatchesAddressOrDomainFirstMatchWinning()
        {
            List<Project> projects = new List<Project>
            {
                new Project { Id = "10000", Key = "SUP" },
                new Project { Id = "10001", Key = "OPS" }
            };
            // The first entry matching the whole address or the domain wins, ignoring case and
            // spaces. "Customer.Example.com=SUP" comes before "customer.example.com=OPS", so max
            // gets 10000. A subdomain does not match, OLD is not a known project, and a value
            // without "@" finds nothing.
            userProperties.setProjectMapping("boss@customer.example.com=OPS; Customer.Example.com=SUP;customer.example.com=OPS;gone.example.com=OLD");

            Assert.Equal("10001", utils.preselectProject(projects, "Boss@customer.example.com"));
            Assert.Equal("10000", utils.preselectProject(projects, "max@customer.example.com"));
            Assert.Null(utils.preselectProject(projects, "max@sub.customer.example.com"));
            Assert.Null(utils.preselectProject(projects, "x@gone.example.com"));
            Assert.Null(utils.preselectProject(projects, "example.com"));
        }

        [Fact]
        public void DescriptionHoldsTheHeaderOnlyWhenAskedAndCcOnlyWhenThere()
        {
            MailItem withoutCc = environment.WriteMail("Hi", false, false);
            // No Cc line appears when the mail has no Cc.
            string header = "From: Max Mustermann <max@customer.example.com>" + Environment.NewLine
                + "Sent: " + withoutCc.ReceivedTime + Environment.NewLine
                + "To: Support Team; helpdesk@example.com" + Environment.NewLine
                + "Subject: Hi" + Environment.NewLine + Environment.NewLine;

            // The cid reference to the inline image becomes thumbnail markup that carries the
            // given suffix.
            Assert.Equal(header + withoutCc.Body.Replace("[cid:image001.png@01DA53B2.5D1E1E20]", "!image001_1.png|thumbnail!"),
                utils.generateDescription(true, withoutCc, "_1"));
            // Cc shows only the display name, unlike the To line, which lists names and addresses.
            Assert.Contains(Environment.NewLine + "Cc: Erika Muster" + Environment.NewLine, utils.generateDescription(true, environment.WriteMail("Hi", true, false), ""));
            userProperties.setUseThumbnailAttribute(false);
            // Without the header and with thumbnails off, the image becomes plain
            // "!image001.png!".
            Assert.Equal(withoutCc.Body.Replace("[cid:image001.png@01DA53B2.5D1E1E20]", "!image001.png!"), utils.generateDescription(false, withoutCc, ""));
        }

        [Fact]
        public void MarkupLinksTheCheckedAttachmentsAndTheMailOnce()
        {
            MailItem mail = environment.WriteMail("a/b", false, true);
            Dictionary<int, Attachment> attachments = utils.getFilledAttachmentDictionary(mail.Attachments);
            CheckedListBox list = new CheckedListBox();
            list.Items.Add("image001_1.png", true);
            list.Items.Add("report_1.pdf", false);

            Assert.Equal(new[] { "image001.png", "report.pdf" }, attachments.OrderBy(a => a.Key).Select(a => a.Value.FileName));
            // The checked image is already inline in the description and the report is unchecked,
            // so no link is added.
            Assert.Equal("", utils.addMarkupForAttachments(list, attachments, "!image001_1.png|thumbnail!", "_1"));
            utils.checkAllItemOfCheckListBox(ref list, true);
            // With every item checked, only the report gets a link. The image is skipped because
            // the description already holds it.
            Assert.Equal(Environment.NewLine + "[^report_1.pdf]", utils.addMarkupForAttachments(list, attachments, "!image001_1.png|thumbnail!", "_1"));
            utils.checkAllItemOfCheckListBox(ref list, false);
            Assert.Equal("", utils.addMarkupForAttachments(list, attachments, "", "_1"));

            // The list is all unchecked from here on, so the mail reference below does not depend
            // on the checks.
            string fileName = utils.getFileNameOfMailAttachment(mail);
            // The "/" in the subject "a/b" becomes "_" in the file name.
            Assert.Equal("a_b.eml", fileName);
            Assert.Equal("text" + Environment.NewLine + "[^" + fileName + "]", utils.addReferenceToMailAttachment("text", list, fileName));
            // The reference is appended on a new line only when the text does not already contain
            // it.
            Assert.Equal("see [^" + fileName + "]", utils.addReferenceToMailAttachment("see [^" + fileName + "]", list, fileName));
            userProperties.setAddMailAsAttachmentFileName("mail");
            // A configured file name is used in place of the subject.
            Assert.Equal("mail.eml", utils.getFileNameOfMailAttachment(mail));
        }
    }
}
