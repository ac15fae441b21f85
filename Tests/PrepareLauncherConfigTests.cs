/*
 * Tests the wizard step that prepares launcher configs. CreateStep fills the site and application
 * caches for a package made by TestSite, parsing the product from the folder name, and builds the
 * step on the shared cacheManager. Validating the step rewrites each deployment type's
 * launcherConfig.xml, which the tests read back with GenerateConfig.GetXml. A package whose
 * deployment type lacks its own config fails. The last test checks which files the install editor
 * accepts as installer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.RegistrationWizard;
using Velvenor.ZenveVik.App.RegistrationWizard.PrepareLauncherConfig;
using Xunit;

namespace Tests
{
    public class PrepareLauncherConfigTests : IDisposable
    {
        private readonly TestSite site = new TestSite();
        /// <summary>
        /// One cacheManager per test instance, so a second CreateStep works on what the first step
        /// stored.
        /// </summary>
        private readonly CacheManager cacheManager = new CacheManager();

        public void Dispose()
        {
            site.Dispose();
        }

        private UserControlStepPrepareLauncherConfig CreateStep(string path)
        {
            ((CacheSccmSite)cacheManager.GetCache(CacheType.StepSccmSite)).SccmSite = site.Config.SccmSites.Single();
            var cacheApplication = (CacheApplication)cacheManager.GetCache(CacheType.StepApplication);
            cacheApplication.PathApplication = path;
            // The last path part is split on '_', so Acme_Tool_1.0_001 gives manufacturer Acme,
            // product Tool, version 1.0 and package 001.
            cacheApplication.ProductInfo = ProductInfo.Parse(Path.GetFileName(path), '_', DateTime.UtcNow);
            return new UserControlStepPrepareLauncherConfig(StepType.StepPrepareLauncherConfig, site.Config, cacheManager, null);
        }

        [Fact]
        public void StepWritesTheLauncherConfigOfEveryDeploymentType()
        {
            string path = site.MakePackage("Acme_Tool_1.0_001", "Msi_ML_X86/setup.msi", "Msi_ML_X86/RunLauncher.exe", "Script_DE_X64/install.cmd");
            // Each deployment type folder gets its own launcherConfig.xml. The MSI one has
            // arguments, and the script one has an install and an uninstall task.
            File.WriteAllText(Path.Combine(path, "Msi_ML_X86", "launcherConfig.xml"), "<launcherConfig><installTask fileName='setup.msi'><arguments value='/qn' /></installTask></launcherConfig>");
            File.WriteAllText(Path.Combine(path, "Script_DE_X64", "launcherConfig.xml"), "<launcherConfig><installTask fileName='install.cmd' /><uninstallTask fileName='install.cmd' /></launcherConfig>");
            var step = CreateStep(path);

            // Validation writes the configs back to the same files.
            Assert.True(step.DoValidate().Success);

            var msi = new GenerateConfig().GetXml(Path.Combine(path, "Msi_ML_X86", "launcherConfig.xml"));
            Assert.Equal(new[] { "setup.msi", "/qn" }, new[] { msi.installTask.fileName, msi.installTask.arguments.value });
            // A task absent from the input comes back with an empty file name.
            Assert.Equal(string.Empty, msi.preInstallTask.fileName);
            Assert.Equal("install.cmd", new GenerateConfig().GetXml(Path.Combine(path, "Script_DE_X64", "launcherConfig.xml")).uninstallTask.fileName);
            // Back from the summary and Next again build the step anew on the same caches.
            Assert.True(CreateStep(path).DoValidate().Success);
            // Running the step twice still records two generated files, one per deployment type.
            Assert.Equal(2, ((CachePrepareLauncherConfig)cacheManager.GetCache(CacheType.StepPrepareLauncherConfig)).GeneratedConfigFiles.Count);
        }

        [Fact]
        public void StepStopsOnDeploymentTypeWithoutLauncherConfig()
        {
            string path = site.MakePackage("Acme_Tool_1.0_001", "Msi_ML_X86/setup.msi");
            // Nor does it take the launcher config of a folder whose name ends in this one's.
            string suffixPath = site.MakePackage("Acme_Tool_1.0_002", "Msi_ML_X86/setup.msi", "Script_Msi_ML_X86/setup.msi");
            // Only Script_Msi_ML_X86 gets a config; the Msi_ML_X86 folder of the same package has
            // none.
            File.WriteAllText(Path.Combine(suffixPath, "Script_Msi_ML_X86", "launcherConfig.xml"), "<launcherConfig><installTask fileName='setup.msi' /></launcherConfig>");

            Assert.False(CreateStep(path).DoValidate().Success);
            // Both fail because neither package has a launcherConfig.xml in its Msi_ML_X86 folder.
            Assert.False(CreateStep(suffixPath).DoValidate().Success);
        }

        [Fact]
        public void InstallEditorOffersInstallersByRelativeNameAndKeineForNone()
        {
            // Builds an install editor over a fixed file list, loads a config naming fileName as
            // installer, and returns the file name GetProperties hands back.
            Func<string, string> select = fileName =>
            {
                var editor = new UserControlInstallTask
                {
                    DeployFolder = "Msi_ML_X86",
                    Files = new List<string> { "/p/Msi_ML_X86/sub/setup.msi", "/p/Msi_ML_X86/setup.MSI", "/p/Msi_ML_X86/RunLauncher.exe", "/p/Msi_ML_X86/a.mst", "/p/Other/x.msi" },
                };
                editor.Init(new LauncherConfig { installTask = new LauncherConfig.InstallTask { fileName = fileName } });
                editor.generateConfig = new GenerateConfig();
                editor.GetProperties();
                return editor.generateConfig.InstallTaskFileName;
            };

            // A file in a subfolder keeps its relative path.
            Assert.Equal("sub/setup.msi", select("sub/setup.msi"));
            Assert.Equal(string.Empty, select(null));
            // RunLauncher.exe and the transform a.mst are not accepted as installer, and naming
            // them throws.
            Assert.Throws<Exception>(() => select("RunLauncher.exe"));
            // The upper-case extension is accepted and the name keeps its case.
            Assert.Equal("setup.MSI", select("setup.MSI"));
            Assert.Throws<Exception>(() => select("a.mst"));
        }
    }
}
