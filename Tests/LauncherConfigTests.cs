/*
 * Checks the launcher config round trip and the pre/post task editors. A GenerateConfig holding
 * install, uninstall and four pre/post tasks is written to a temporary XML file by CreateXml. It
 * is read back by GetXml into a LauncherConfig and compared field by field. A second test loads a
 * LauncherConfig into the pre-uninstall editor and checks that GetProperties copies only that
 * editor's task into a fresh GenerateConfig. The file name carries a GUID, and Dispose deletes the
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.RegistrationWizard.PrepareLauncherConfig;
using Xunit;

namespace Tests
{
    public class LauncherConfigTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "launcherConfig-" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            File.Delete(file);
        }

        /// <summary>
        /// Builds a task through GenerateConfig.Fill with arguments "/" plus the name, one
        /// condition row whose resource is the name plus ".exe", and exit codes 0 and 1.
        /// Task("pre") gives fileName "pre", arguments "/pre" and resource "pre.exe".
        /// </summary>
        private static LauncherConfig.LauncherTask Task(string fileName)
        {
            return GenerateConfig.Fill(new LauncherConfig.LauncherTask(), fileName, "/" + fileName, new List<string[]> { new[] { "id", "Process", fileName + ".exe", "False" } }, new List<string> { "0", "1" });
        }

        [Fact]
        public void WrittenConfigReadsBackWithAllSixTasks()
        {
            var generateConfig = new GenerateConfig
            {
                CreateLocalCopy = true,
                InstallTaskFileName = @"sub\setup.msi",
                InstallTaskArguments = "/qn",
                InstallTaskTransformList = new List<string> { "a.mst" },
                InstallTaskPatchList = new List<string> { "b.msp" },
                InstallTaskExitCodeList = new List<string> { "3010" },
                InstallTaskConditionList = new List<string[]> { new[] { "id", "Process", "outlook.exe", "True" } },
                UninstallTaskFileName = "remove.cmd",
                PreInstallTask = Task("pre"),
                PostInstallTask = Task("post"),
                PreUninstallTask = Task("preun"),
                PostUninstallTask = Task("postun"),
            };

            // GetXml runs on a new GenerateConfig, so the values checked below come from the file
            // and not from memory.
            generateConfig.CreateXml(file);
            var read = new GenerateConfig().GetXml(file);

            Assert.True(read.installTask.createLocalCopy);
            Assert.Equal(@"sub\setup.msi", read.installTask.fileName);
            Assert.Equal("/qn", read.installTask.arguments.value);
            Assert.Equal("a.mst", read.installTask.transform.Single().fileName);
            Assert.Equal("b.msp", read.installTask.patch.Single().fileName);
            Assert.Equal("3010", read.installTask.exitCode.Single().value);
            // A condition row holds id, resource type, resource name and allowed flag; the third
            // and fourth entries come back as resource and allowed.
            Assert.Equal(new[] { "outlook.exe", "True" }, new[] { read.installTask.condition.Single().resource, read.installTask.condition.Single().allowed });
            Assert.Equal("remove.cmd", read.uninstallTask.fileName);
            Assert.Equal(new[] { "pre", "post", "preun", "postun" }, new[] { read.preInstallTask, read.postInstallTask, read.preUninstallTask, read.postUninstallTask }.Select(x => x.fileName));
            // The exit code list given to Fill comes back in the same order.
            Assert.Equal(new[] { "0", "1" }, read.postUninstallTask.exitCode.Select(x => x.value));
            Assert.Equal("postun.exe", read.postUninstallTask.condition.Single().resource);
            // An empty path gives a config whose install task has a null file name, not an
            // exception.
            Assert.Null(new GenerateConfig().GetXml(string.Empty).installTask.fileName);
        }

        [Fact]
        public void PrePostEditorsShowTheirOwnTaskAndHandItBack()
        {
            // The config holds both a pre-uninstall and an uninstall task, so the test can see
            // that the editor hands back only its own.
            var launcherConfig = new LauncherConfig { preUninstallTask = Task("stop.cmd"), uninstallTask = Task("remove.cmd") };
            var editor = new UserControlPreUninstallTask
            {
                DeployFolder = "Msi_ML_X86",
                Files = new List<string> { "/p/Msi_ML_X86/stop.cmd", "/p/Msi_ML_X86/remove.cmd", "/p/Msi_ML_X86/RunLauncher.exe" },
            };
            editor.Init(launcherConfig);
            // generateConfig is set after Init, so the fresh instance shows exactly what
            // GetProperties adds.
            editor.generateConfig = new GenerateConfig();

            editor.GetProperties();

            var task = editor.generateConfig.PreUninstallTask;
            Assert.Equal("stop.cmd", task.fileName);
            // Arguments and condition come from the config loaded by Init, not from the file list.
            Assert.Equal("/stop.cmd", task.arguments.value);
            Assert.Equal("stop.cmd.exe", task.condition.Single().resource);
            Assert.Equal(new[] { "0", "1" }, task.exitCode.Select(x => x.value));
            // This editor leaves the uninstall task of the loaded config alone.
            Assert.Null(editor.generateConfig.UninstallTaskFileName);
        }
    }
}
