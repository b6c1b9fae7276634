using System.Drawing;
using System.Windows.Forms;

namespace outlook2jira
{
    /// <summary>
    /// Holds a window that a page in CreateIssueBrowser opens.
    /// </summary>
    public class Popup : Form
    {
        public Popup()
        {
            WebBrowser1 = new O2JWebBrowser();
            WebBrowser1.Dock = DockStyle.Fill;
            Controls.Add(WebBrowser1);
            ClientSize = new Size(800, 600);
        }

        public O2JWebBrowser WebBrowser1 { get; private set; }
    }
}
