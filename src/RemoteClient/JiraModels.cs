using System.Collections.Generic;

// The objects of Jira's REST API v2 that the add-in reads and writes. Json.NET matches the JSON
// names to these properties regardless of case.
namespace outlook2jira.RemoteClient
{
    public class JiraUser
    {
        public JiraUser()
        {
        }

        public JiraUser(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
    }

    public class ServerInfo
    {
        public string Version { get; set; }
        public string DeploymentType { get; set; }
    }

    public class CreateMeta
    {
        public List<Project> Projects { get; set; }
    }

    public class Project
    {
        public string Id { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public List<IssueType> IssueTypes { get; set; }

        /// <summary>
        /// The text the project combo box shows.
        /// </summary>
        public string Display
        {
            get { return Name + " (" + Key + ")"; }
        }
    }

    public class IssueType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Subtask { get; set; }
    }

    public class IssueFields
    {
        public string Summary { get; set; }
        public string Description { get; set; }
        public JiraUser Assignee { get; set; }
        public List<CustomField> CustomField { get; set; } = new List<CustomField>();
    }

    public class CustomField
    {
        public CustomField(string id, string value)
        {
            Id = id;
            Value = value;
        }

        public string Id { get; set; }
        public string Value { get; set; }
    }

    public class JiraIssue
    {
        public string Id { get; set; }
        public string Key { get; set; }
    }
}
