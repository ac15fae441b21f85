using System.Collections.Generic;
using System.Xml.Serialization;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// The model of launcherConfig.xml: the install and uninstall task and the four pre/post
    /// tasks the launcher runs. Lists start empty, so a missing element reads as an empty list.
    /// </summary>
    [XmlRoot("launcherConfig")]
    public class LauncherConfig
    {
        public LauncherTask preInstallTask = new LauncherTask();
        public InstallTask installTask = new InstallTask();
        public LauncherTask postInstallTask = new LauncherTask();
        public LauncherTask preUninstallTask = new LauncherTask();
        public LauncherTask uninstallTask = new LauncherTask();
        public LauncherTask postUninstallTask = new LauncherTask();

        public class LauncherTask
        {
            [XmlAttribute]
            public string fileName;
            public TaskArguments arguments;
            [XmlElement]
            public List<Condition> condition = new List<Condition>();
            [XmlElement]
            public List<ExitCode> exitCode = new List<ExitCode>();
        }

        public class InstallTask : LauncherTask
        {
            [XmlAttribute]
            public bool createLocalCopy;
            [XmlElement]
            public List<FileEntry> transform = new List<FileEntry>();
            [XmlElement]
            public List<FileEntry> patch = new List<FileEntry>();
        }

        public class TaskArguments
        {
            [XmlAttribute]
            public string value;
        }

        /// <summary>Whether a resource (a process) may run while the task runs.</summary>
        public class Condition
        {
            [XmlAttribute]
            public string type;
            [XmlAttribute]
            public string resource;
            [XmlAttribute]
            public string allowed;
        }

        public class ExitCode
        {
            [XmlAttribute]
            public string value;
        }

        public class FileEntry
        {
            [XmlAttribute]
            public string fileName;
        }
    }
}
