// Stand-in for Outlook as the outlook2jira add-in's host: it makes the Outlook application on a
// mailbox folder, loads the add-in and presses one of its buttons, as a user would in Outlook.
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using outlook2jira;

namespace Outlook
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2 || (args[1] != "settings" && !(args[1] == "create-issue" && args.Length == 3)))
            {
                Console.Error.WriteLine("usage: Outlook.exe MAILBOX settings | Outlook.exe MAILBOX create-issue MAIL.eml");
                return 1;
            }
            System.Windows.Forms.Application.EnableVisualStyles();
            ThisAddIn addIn = new ThisAddIn(new Microsoft.Office.Interop.Outlook.Application(args[0]));
            addIn.Startup();
            if (args[1] == "settings")
            {
                addIn.OpenSettings();
            }
            else
            {
                addIn.CreateIssue(new MailItem(args[2]));
            }
            // Like Outlook, stay until the last window the add-in opened, such as the confirmation,
            // is closed.
            Form[] openForms = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray();
            if (openForms.Length > 0)
            {
                foreach (Form form in openForms)
                {
                    form.FormClosed += (sender, e) =>
                    {
                        if (System.Windows.Forms.Application.OpenForms.Count == 0)
                        {
                            System.Windows.Forms.Application.ExitThread();
                        }
                    };
                }
                System.Windows.Forms.Application.Run();
            }
            return 0;
        }
    }
}
