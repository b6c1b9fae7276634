// Stand-in for Internet Explorer's COM interop types (SHDocVw and mshtml), which don't exist
// under Mono. They only let CreateIssueBrowser compile: nothing here implements them.
namespace SHDocVw
{
    public delegate void DWebBrowserEvents2_NewWindow2EventHandler(ref object ppDisp, ref bool Cancel);

    public interface WebBrowser
    {
        event DWebBrowserEvents2_NewWindow2EventHandler NewWindow2;
    }
}

namespace mshtml
{
    public interface IHTMLScriptElement
    {
        string text { get; set; }
    }
}
