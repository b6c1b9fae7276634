// Stand-in for a Jira server, for the outlook2jira add-in's tests and manual tries. It is not Jira itself.
using System;
using System.Threading;

namespace Jira
{
    /// <summary>
    /// Runs the stand-in from the command line: Jira.exe &lt;prefix&gt; &lt;data file&gt;.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: mono Jira.exe <prefix, e.g. http://localhost:8080/> <data file, e.g. jira.json>");
                return 1;
            }
            var server = new JiraServer(args[0], args[1]);
            server.Start();
            Console.WriteLine("Jira stand-in listening on " + args[0]);
            // Block without reading stdin, so that it keeps running when started in the background.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
