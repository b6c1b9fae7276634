namespace outlook2jira.RemoteClient
{
    /// <summary>
    /// The calls the add-in makes to Jira's REST API v2.
    /// </summary>
    public interface IJiraRemoteClient
    {
        /// <summary>
        /// The user signed in with these credentials, read from /rest/api/2/myself.
        /// </summary>
        JiraUser GetUser(string username, string password, string url);

        ServerInfo GetServerInfo(string username, string password, string url);

        /// <summary>
        /// The projects the user may create issues in, each with its issue types.
        /// </summary>
        CreateMeta GetCreateIssueMetaData();

        /// <summary>
        /// The raw create meta JSON of one project and issue type, with the fields of its create
        /// screen.
        /// </summary>
        string getRawResponseCreateMeta(string projectId, string issueTypeId);

        JiraIssue CreateIssue(string projectId, string issueTypeId, IssueFields fields);

        /// <summary>
        /// Uploads the file to the issue under the file's own name.
        /// </summary>
        void AddAttachment(string issueKey, string filePath);
    }
}
