/*
 * Sits between launcherConfig.xml and the task editors. GetXml deserializes a file into a
 * LauncherConfig, or returns an empty one. The editors set this object's properties, and CreateXml
 * assembles them into a new LauncherConfig and writes it over the file. Install and uninstall
 * tasks are built from flat properties through Fill, while the four pre/post tasks are taken as
 * whole LauncherTask objects. Null lists and tasks turn into empty ones, so the written file
 * always holds all six tasks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// Reads a launcherConfig.xml, and writes one from the properties the task editors set.
    /// A condition is {id, type, resource, allowed}, as the editors keep it.
    /// </summary>
    public class GenerateConfig
    {
        /// <summary>
        /// Built once and shared by reading and writing, since constructing an XmlSerializer for a
        /// type is costly.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(LauncherConfig));

        public string LauncherConfigFileName { get; set; }

        public bool CreateLocalCopy { get; set; }
        public string InstallTaskFileName { get; set; }
        public string InstallTaskArguments { get; set; }
        public List<string> InstallTaskTransformList { get; set; }
        public List<string> InstallTaskPatchList { get; set; }
        public List<string> InstallTaskExitCodeList { get; set; }
        /// <summary>
        /// Fill reads each array at indexes 1 to 3 as type, resource and allowed.
        /// </summary>
        public List<string[]> InstallTaskConditionList { get; set; }

        public string UninstallTaskFileName { get; set; }
        public string UninstallTaskArguments { get; set; }
        public List<string> UninstallTaskExitCodeList { get; set; }
        public List<string[]> UninstallTaskConditionList { get; set; }

        public LauncherConfig.LauncherTask PreInstallTask { get; set; }
        public LauncherConfig.LauncherTask PostInstallTask { get; set; }
        public LauncherConfig.LauncherTask PreUninstallTask { get; set; }
        public LauncherConfig.LauncherTask PostUninstallTask { get; set; }

        /// <summary>
        /// An empty name or a missing file gives an empty configuration.
        /// </summary>
        public LauncherConfig GetXml(string file)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return new LauncherConfig();
            }
            using (var stream = File.OpenRead(file))
            {
                // A file that is not valid launcherConfig XML makes Deserialize throw
                // InvalidOperationException, which reaches the caller.
                return (LauncherConfig)Serializer.Deserialize(stream);
            }
        }

        public void CreateXml(string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                throw new ArgumentException("No launcherConfig.xml was found for a deployment type.");
            }
            var installTask = new LauncherConfig.InstallTask { createLocalCopy = CreateLocalCopy };
            // Fill sets the shared task fields on the InstallTask; transforms and patches are
            // added after it.
            Fill(installTask, InstallTaskFileName, InstallTaskArguments, InstallTaskConditionList, InstallTaskExitCodeList);
            installTask.transform = (InstallTaskTransformList ?? new List<string>()).Select(x => new LauncherConfig.FileEntry { fileName = x }).ToList();
            installTask.patch = (InstallTaskPatchList ?? new List<string>()).Select(x => new LauncherConfig.FileEntry { fileName = x }).ToList();
            var launcherConfig = new LauncherConfig
            {
                preInstallTask = PreInstallTask ?? new LauncherConfig.LauncherTask(),
                installTask = installTask,
                postInstallTask = PostInstallTask ?? new LauncherConfig.LauncherTask(),
                preUninstallTask = PreUninstallTask ?? new LauncherConfig.LauncherTask(),
                uninstallTask = Fill(new LauncherConfig.LauncherTask(), UninstallTaskFileName, UninstallTaskArguments, UninstallTaskConditionList, UninstallTaskExitCodeList),
                postUninstallTask = PostUninstallTask ?? new LauncherConfig.LauncherTask(),
            };
            // File.Create truncates an existing file, so anything these properties do not carry is
            // lost from it.
            using (var stream = File.Create(file))
            {
                Serializer.Serialize(stream, launcherConfig);
            }
        }

        /// <summary>
        /// Builds a task from an editor's values.
        /// </summary>
        public static LauncherConfig.LauncherTask Fill(LauncherConfig.LauncherTask task, string fileName, string arguments, IEnumerable<string[]> conditions, IEnumerable<string> exitCodes)
        {
            // Overwrites the task's file name, arguments, conditions and exit codes, replacing any
            // lists it held.
            task.fileName = fileName;
            task.arguments = new LauncherConfig.TaskArguments { value = arguments };
            // Element 0, the id, is not written, and an array shorter than four elements throws
            // IndexOutOfRangeException. Example: {"1","process","setup.exe","false"} gives type
            // process, resource setup.exe, allowed false.
            task.condition = (conditions ?? new string[0][]).Select(x => new LauncherConfig.Condition { type = x[1], resource = x[2], allowed = x[3] }).ToList();
            // Exit codes stay text, one ExitCode element each.
            task.exitCode = (exitCodes ?? new string[0]).Select(x => new LauncherConfig.ExitCode { value = x }).ToList();
            return task;
        }
    }
}
