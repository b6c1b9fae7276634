using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.IO;
using System;

namespace outlook2jira
{
    /// <summary>
    /// Turns a MailMessage into .eml bytes by letting SmtpClient write a pickup file instead of
    /// sending it.
    /// </summary>
    public static class MailMessageExtension
    {
        /// <summary>
        /// Saves a MailMessage as Stream (.eml)
        /// </summary>
        public static void ToEMLStream(this MailMessage msg, Stream str) 
        {
            //first save the message to a temporary folder
            using (SmtpClient client = new SmtpClient()) 
            {   
                // Build temp-Path
                var guid = System.Guid.NewGuid();
                // A fresh GUID directory for each call ensures the folder holds exactly the one
                // file Single() expects.
                O2JUtils utils = new O2JUtils();
                var tempMsgPath = utils.GetTempFolder();
                tempMsgPath = Path.Combine(tempMsgPath, "MailMessageToEMLTemp");
                tempMsgPath = Path.Combine(tempMsgPath, Convert.ToString(guid));

                // Create directory
                if(!Directory.Exists(tempMsgPath))
                {
                    Directory.CreateDirectory(tempMsgPath);
                }

                // Send Message to temp-Path
                // With a pickup directory, Send only writes the message as a file there and opens
                // no network connection.
                client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                client.PickupDirectoryLocation = tempMsgPath;

                try
                {
                    client.Send(msg); 

                    //read msg as a stream and return it
                    using (FileStream fileStream = new FileStream(Directory.GetFiles(tempMsgPath).Single(), FileMode.Open))
                    {
                        // The copy leaves the target stream's position at its end, so callers must
                        // rewind it before reading.
                        fileStream.CopyTo(str);
                    }
                }
                finally
                {
                    //cleanup, also when Send or the copy fails
                    Directory.Delete(tempMsgPath, true);
                }
            }
        }
    }
}
