using System;

namespace outlook2jira.RemoteClient
{
    /// <summary>
    /// Jira answered a request with an error. The message is Jira's own text, else the HTTP status.
    /// </summary>
    public class O2JJiraRestException : Exception
    {
        public O2JJiraRestException(string message) : base(message)
        {
        }
    }
}
