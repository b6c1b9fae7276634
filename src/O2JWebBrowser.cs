using System.Windows.Forms;

namespace outlook2jira
{
    /// <summary>
    /// The web browser that CreateIssueBrowser and Popup host.
    /// </summary>
    public class O2JWebBrowser : WebBrowser
    {
    }
}
