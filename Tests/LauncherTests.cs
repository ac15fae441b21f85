/*
 * Drives the launcher registration pages of the wizard against a TestSite whose Root holds the
 * version file and the deploy and work folders the assertions read. The first test builds a
 * launcher zip and fills CacheLauncherRegistration. It runs the summary and register steps and
 * checks the site's application, deployment types, deployment and copied files. It then registers
 * the same version again and expects a failure status. The other tests check how the version page
 * derives the registered and target versions, and how the MSI parameter page checks and trims its
 * input. Steps share state only through the CacheManager passed to each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Ionic.Zip;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.RegistrationWizard;
using Velvenor.ZenveVik.App.Sccm;
using Xunit;

namespace Tests
{
    public class LauncherTests : IDisposable
    {
        private readonly TestSite site = new TestSite();

        public void Dispose()
        {
            site.Dispose();
        }

        /// <summary>
        /// Polls every 100 ms, at most 300 times (about 30 s), until the step offers Next. On
        /// timeout it returns without error, so the assertions that follow report the failure.
        /// </summary>
        private static void WaitForNext(UserControlDefault step)
        {
            for (int i = 0; i < 300 && !step.NextCommands.Contains(Cmd.Next); i++)
            {
                Thread.Sleep(100);
            }
        }

        [Fact]
        public void LauncherFromZipOnDiskIsRegisteredWithBothMsis()
        {
            // The version 2.4.1 in the zip name matches the TargetProductInfo set below.
            string zip = Path.Combine(site.Root, "Launcher-Setup-2.4.1.zip");
            using (var zipFile = new ZipFile())
            {
                // Each architecture's entry has different content, so the deployed file can be
                // matched to its folder.
                zipFile.AddEntry("LauncherSetup_X86.msi", "x86");
                zipFile.AddEntry("LauncherSetup_X64.msi", "x64");
                zipFile.Save(zip);
            }
            var cacheManager = new CacheManager();
            var cache = (CacheLauncherRegistration)cacheManager.GetCache(CacheType.LauncherRegistration);
            cache.SccmSiteInfo = site.Config.SccmSites.Single();
            cache.TargetProductInfo = new ProductInfo("Velvenor", "Launcher", "2.4.1", "001");
            cache.LauncherSourcePath = zip;
            cache.IsLocalPath = true;
            cache.LicenseKey = "KEY";
            cache.LogDirectory = @"C:\Logs";
            cache.CustomParams = new[] { "A=1" };

            // The summary and register steps get the same cacheManager, the only state passed
            // between them.
            var summary = new UserControlStepSummary(StepType.StepSummary, site.Config, cacheManager, new SccmProxy(), true);
            summary.Init();
            WaitForNext(summary);
            var register = new UserControlStepRegister(StepType.StepRegister, site.Config, cacheManager, new SccmProxy(), true);
            register.Init();
            WaitForNext(register);

            var proxy = site.Connect();
            var application = proxy.GetApplicationByName("Velvenor Launcher 2.4.1 001");
            // Each MSI becomes a deployment type named Msi ML plus its architecture, X86 first.
            Assert.Equal(new[] { "Msi ML X86", "Msi ML X64" }, proxy.GetDeploymentTypesByApplication(application.ModelName));
            Assert.True(proxy.IsDeploymentExisting("Velvenor Launcher 2.4.1 001", "DSWR Velvenor Launcher"));
            string deployed = Path.Combine(site.Root, "deploy", "Velvenor", "Velvenor_Launcher_2.4.1_001");
            Assert.Equal("x64", File.ReadAllText(Path.Combine(deployed, "Msi_ML_X64", "LauncherSetup_X64.msi")));
            // The work folder is empty once registration is done.
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(site.Root, "work")));

            // The same version again: the site refuses the application, and the step says so.
            var again = new UserControlStepRegister(StepType.StepRegister, site.Config, cacheManager, new SccmProxy(), true);
            again.Init();
            WaitForNext(again);
            Assert.Equal("Register Launcher failed", ((CacheRegister)cacheManager.GetCache(CacheType.StepRegister)).Status);
        }

        [Fact]
        public void VersionPageCountsPackageVersionOnAndReadsVersionLineAndZipName()
        {
            // The first line holds version and download address separated by ';'; the second line
            // is not read.
            File.WriteAllText(Path.Combine(site.Root, "version.txt"), "2.4.1;http://127.0.0.1/Launcher-Setup-2.4.1.zip\nignored");
            // Of the two registered builds, 2.4.1 004 is taken as registered even though its
            // package number is below 009, so the version decides.
            Directory.CreateDirectory(Path.Combine(site.Root, "deploy", "Velvenor", "Velvenor_Launcher_2.4.1_004"));
            Directory.CreateDirectory(Path.Combine(site.Root, "deploy", "Velvenor", "Velvenor_Launcher_2.3.10_009"));
            var cacheManager = new CacheManager();
            var page = new UserControlLauncherVersion(StepType.StepLauncherVersion, site.Config, cacheManager, new SccmProxy(), new ProductVariableResolver(site.Config));

            page.Init();

            var cache = (CacheLauncherRegistration)cacheManager.GetCache(CacheType.LauncherRegistration);
            Assert.Equal("Velvenor Launcher 2.4.1 004", cache.RegisteredProductInfo.DisplayName);
            // The target keeps the registered version and counts the package number on by one, 004
            // to 005.
            Assert.Equal("Velvenor Launcher 2.4.1 005", cache.TargetProductInfo.DisplayName);
            Assert.Equal("http://127.0.0.1/Launcher-Setup-2.4.1.zip", cache.LauncherSourcePath);
            // Private methods are reached by reflection. This one returns an error message, empty
            // when the file name carries a version.
            var readFileName = typeof(UserControlLauncherVersion).GetMethod("GetAvailableProductVersionFromFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Assert.Equal(string.Empty, readFileName.Invoke(page, new object[] { "/x/Launcher-Setup-2.5.0.zip" }));
            // A new version starts again at package 001.
            Assert.Equal("Velvenor Launcher 2.5.0 001", ((ProductInfo)typeof(UserControlLauncherVersion).GetMethod("CreateTargetProductInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { typeof(ProductInfo), typeof(string) }, null)
                .Invoke(page, new object[] { cache.RegisteredProductInfo, "2.5.0" })).DisplayName);
            // Launcher.zip carries no version, so the invalid-file message comes back.
            Assert.Equal(LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_INVALID_FILE), readFileName.Invoke(page, new object[] { "/x/Launcher.zip" }));
        }

        [Fact]
        public void VersionPageOffersNoNextForASiteWhoseRegistrationsCannotBeRead()
        {
            File.WriteAllText(Path.Combine(site.Root, "version.txt"), "2.4.1;http://127.0.0.1/Launcher-Setup-2.4.1.zip");
            Directory.CreateDirectory(Path.Combine(site.Root, "deploy", "Velvenor", "Velvenor_Launcher_2.4.1_004"));
            string file = Path.Combine(site.Root, "two-sites.xml");
            // The second site has only a display name and host name, so its registrations cannot
            // be read.
            File.WriteAllText(file, File.ReadAllText(Path.Combine(site.Root, "config.xml")).Replace("</SccmSites>", "<SccmSite DisplayName='Other' HostName='other' /></SccmSites>"));
            // The page reads the two-site config, while the resolver keeps the original one.
            var page = new UserControlLauncherVersion(StepType.StepLauncherVersion, new ConfigManager(file), new CacheManager(), new SccmProxy(), new ProductVariableResolver(site.Config));
            page.Init();
            // With the first site selected, the page offers Next.
            Assert.Contains(Cmd.Next, page.NextCommands);

            ((System.Windows.Forms.ComboBox)page.Controls.Find("cbxSccmSite", true).Single()).SelectedIndex = 1;

            // Selecting the second site is enough to withdraw Next.
            Assert.DoesNotContain(Cmd.Next, page.NextCommands);
        }

        [Fact]
        public void MsiParameterPageRefusesEmptyLogDirectoryAndSeparatorInConfigName()
        {
            var cacheManager = new CacheManager();
            var cache = (CacheLauncherRegistration)cacheManager.GetCache(CacheType.LauncherRegistration);
            // All use-default flags are off, so the page checks the typed values themselves.
            cache.UseDefaultLogDirectory = cache.UseDefaultLicenseKey = cache.UseDefaultCustomParams = false;
            cache.LicenseKey = string.Empty;
            Func<string, string[], Status> validate = (logDirectory, customParams) =>
            {
                cache.LogDirectory = logDirectory;
                cache.CustomParams = customParams;
                // Each call builds a new page over the same cache and validates it.
                return new UserControlLauncherMsiParam(StepType.StepLauncherMsiParam, site.Config, cacheManager, null).DoValidate();
            };

            // An empty log directory fails.
            Assert.False(validate(string.Empty, new string[0]).Success);
            // An underscore in the config name value fails, while the hyphen form below passes.
            Assert.False(validate(@"C:\Logs", new[] { "CFG_INFOCONFIGNAME = my_config" }).Success);
            Assert.True(validate(@"C:\Logs", new[] { "CFG_INFOCONFIGNAME = my-config", string.Empty, " B=2 " }).Success);
            // Validation writes back the parameters trimmed and with empty entries dropped, so
            // three entries become two.
            Assert.Equal(new[] { "CFG_INFOCONFIGNAME = my-config", "B=2" }, cache.CustomParams);
        }
    }
}
