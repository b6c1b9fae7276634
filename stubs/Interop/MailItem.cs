// Stand-in for the Outlook COM interop assembly (Microsoft.Office.Interop.Outlook): a mail item
// with its recipients and attachments, as far as the outlook2jira add-in calls them. Outlook
// itself can't be had here, so a mail item is read from an .eml file with MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlMailRecipientType
    {
        olOriginator = 0,
        olTo = 1,
        olCC = 2,
        olBCC = 3
    }

    public class MailItem
    {
        public MailItem(string emlFile)
        {
            MimeMessage message = MimeMessage.Load(emlFile);
            MailboxAddress sender = message.From.Mailboxes.FirstOrDefault();
            Subject = message.Subject ?? "";
            Body = message.TextBody ?? "";
            SenderName = sender == null ? "" : (string.IsNullOrEmpty(sender.Name) ? sender.Address : sender.Name);
            SenderEmailAddress = sender == null ? "" : sender.Address;
            ReceivedTime = message.Date.LocalDateTime;
            List<Recipient> recipients = new List<Recipient>();
            recipients.AddRange(message.To.Mailboxes.Select(m => new Recipient(m, OlMailRecipientType.olTo)));
            recipients.AddRange(message.Cc.Mailboxes.Select(m => new Recipient(m, OlMailRecipientType.olCC)));
            Recipients = new Recipients(recipients);
            To = string.Join("; ", recipients.Where(r => r.Type == (int)OlMailRecipientType.olTo).Select(r => r.Name));
            CC = string.Join("; ", recipients.Where(r => r.Type == (int)OlMailRecipientType.olCC).Select(r => r.Name));
            Attachments = new Attachments(message.BodyParts.OfType<MimePart>()
                .Where(p => !string.IsNullOrEmpty(p.FileName)).Select(p => new Attachment(p)).ToList());
        }

        public string Subject { get; private set; }

        public string Body { get; private set; }

        public string SenderName { get; private set; }

        public string SenderEmailAddress { get; private set; }

        /// <summary>
        /// The display names of the To recipients, or the address where there is none, joined by "; ".
        /// </summary>
        public string To { get; private set; }

        public string CC { get; private set; }

        public Recipients Recipients { get; private set; }

        public DateTime ReceivedTime { get; private set; }

        public Attachments Attachments { get; private set; }
    }

    public class Recipient
    {
        internal Recipient(MailboxAddress mailbox, OlMailRecipientType type)
        {
            Name = string.IsNullOrEmpty(mailbox.Name) ? mailbox.Address : mailbox.Name;
            Address = mailbox.Address;
            Type = (int)type;
        }

        public string Name { get; private set; }

        public string Address { get; private set; }

        /// <summary>
        /// One of OlMailRecipientType, held as int as Outlook does.
        /// </summary>
        public int Type { get; private set; }
    }

    /// <summary>
    /// A 1-based collection, as Outlook's collections are.
    /// </summary>
    public class Collection<T> : IEnumerable<T>
    {
        private readonly List<T> items;

        internal Collection(List<T> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int Index]
        {
            get { return items[Index - 1]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Recipients : Collection<Recipient>
    {
        internal Recipients(List<Recipient> items) : base(items)
        {
        }
    }

    public class Attachments : Collection<Attachment>
    {
        internal Attachments(List<Attachment> items) : base(items)
        {
        }
    }

    public class Attachment
    {
        private readonly MimePart part;

        internal Attachment(MimePart part)
        {
            this.part = part;
        }

        public string FileName
        {
            get { return part.FileName; }
        }

        /// <summary>
        /// Writes the decoded content of the attachment to the file.
        /// </summary>
        public void SaveAsFile(string Path)
        {
            using (FileStream stream = File.Create(Path))
            {
                part.Content.DecodeTo(stream);
            }
        }
    }
}
