// Stand-in for the Outlook COM interop assembly (Microsoft.Office.Interop.Outlook): the
// application, its session, the Inbox folder and the hidden storage item with its user
// properties, as far as the outlook2jira add-in calls them. Outlook itself can't be had here, so
// an Application is made on a mailbox folder and a storage item keeps its properties in a plain
// text file there, one line per property: name, type and value, separated by tabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderInbox = 6
    }

    public enum OlStorageIdentifierType
    {
        olIdentifyBySubject = 0
    }

    public enum OlUserPropertyType
    {
        olText = 1,
        olYesNo = 6
    }

    public interface _Application
    {
        NameSpace Session { get; }
    }

    public class Application : _Application
    {
        public Application(string mailboxFolder)
        {
            Session = new NameSpace(mailboxFolder);
        }

        public NameSpace Session { get; private set; }
    }

    public class NameSpace
    {
        private readonly string mailboxFolder;

        internal NameSpace(string mailboxFolder)
        {
            this.mailboxFolder = mailboxFolder;
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return new Folder(Path.Combine(mailboxFolder, FolderType.ToString().Substring("olFolder".Length)));
        }
    }

    public interface MAPIFolder
    {
        StorageItem GetStorage(string StorageIdentifier, OlStorageIdentifierType StorageIdentifierType);
    }

    public class Folder : MAPIFolder
    {
        private readonly string path;

        internal Folder(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Only the lookup by subject is served: the item is the file named after the subject.
        /// </summary>
        public StorageItem GetStorage(string StorageIdentifier, OlStorageIdentifierType StorageIdentifierType)
        {
            if (StorageIdentifierType != OlStorageIdentifierType.olIdentifyBySubject)
            {
                throw new NotSupportedException("Only olIdentifyBySubject is supported.");
            }
            Directory.CreateDirectory(path);
            return new StorageItem(Path.Combine(path, StorageIdentifier + ".storage.txt"));
        }
    }

    public class StorageItem
    {
        private readonly string file;

        internal StorageItem(string file)
        {
            this.file = file;
            UserProperties = new UserProperties();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    string[] parts = line.Split(new[] { '\t' }, 3);
                    if (parts.Length < 3)
                    {
                        continue;
                    }
                    OlUserPropertyType type = (OlUserPropertyType)Enum.Parse(typeof(OlUserPropertyType), parts[1]);
                    UserProperty property = UserProperties.Add(parts[0], type, false);
                    property.Value = type == OlUserPropertyType.olYesNo ? (object)bool.Parse(parts[2]) : Unescape(parts[2]);
                }
            }
        }

        public UserProperties UserProperties { get; private set; }

        public void Save()
        {
            StringBuilder content = new StringBuilder();
            foreach (UserProperty property in UserProperties)
            {
                content.Append(property.Name).Append('\t').Append(property.Type).Append('\t')
                    .Append(Escape(Convert.ToString(property.Value))).Append('\n');
            }
            File.WriteAllText(file, content.ToString(), new UTF8Encoding(false));
        }

        private static string Escape(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string value)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    i++;
                    result.Append(value[i] == 't' ? '\t' : value[i] == 'r' ? '\r' : value[i] == 'n' ? '\n' : value[i]);
                }
                else
                {
                    result.Append(value[i]);
                }
            }
            return result.ToString();
        }
    }

    public class UserProperties : IEnumerable<UserProperty>
    {
        private readonly List<UserProperty> properties = new List<UserProperty>();

        public UserProperty this[string Name]
        {
            get
            {
                UserProperty property = Find(Name);
                if (property == null)
                {
                    throw new ArgumentException("The property " + Name + " does not exist.");
                }
                return property;
            }
        }

        public UserProperty Find(string Name)
        {
            return properties.Find(p => p.Name == Name);
        }

        public UserProperty Add(string Name, OlUserPropertyType Type, bool AddToFolderFields)
        {
            UserProperty property = new UserProperty(Name, Type);
            properties.Add(property);
            return property;
        }

        public IEnumerator<UserProperty> GetEnumerator()
        {
            return properties.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class UserProperty
    {
        internal UserProperty(string name, OlUserPropertyType type)
        {
            Name = name;
            Type = type;
            Value = type == OlUserPropertyType.olYesNo ? (object)false : "";
        }

        public string Name { get; private set; }

        public OlUserPropertyType Type { get; private set; }

        public object Value { get; set; }
    }
}
