/*
 * Builds a throwaway configuration for the tests. The constructor writes a config file with one
 * site whose folders and command log lie under a fresh temporary Root, then loads it through
 * ConfigManager. MakePackage lays out package folders under that site's development directory, and
 * Connect opens an SccmProxy against the instance's own host name. Dispose deletes Root, so each
 * test should dispose its instance.
 */
using System;
using System.IO;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;
using Xunit;

// Wizard pages are made by several tests, and libgdiplus does not bear them on parallel threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A configuration with one site "Test" whose folders lie in a new temporary folder; each
    /// instance has its own host name, so its site state is its own.
    /// </summary>
    internal sealed class TestSite : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits without hyphens, so two instances never share a
        /// folder.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "zenvevik-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Gives each instance its own host name, the value Connect passes to SccmProxy.
        /// </summary>
        public readonly string HostName = "host-" + Guid.NewGuid().ToString("N");
        public readonly IConfigManager Config;

        public TestSite()
        {
            // The variable is process-wide and points to the same folder for every instance. It is
            // set before the configuration is read or a proxy is made, and Dispose does not remove
            // that folder.
            Environment.SetEnvironmentVariable("ZENVEVIK_SITE_DIRECTORY", Path.Combine(Path.GetTempPath(), "zenvevik-tests-site"));
            Directory.CreateDirectory(Root);
            string file = Path.Combine(Root, "config.xml");
            // Every {0} becomes Root and {1} becomes HostName. The doubled braces {{0}} are
            // written out as a literal {0}, which GetCollectionName later fills with a template's
            // suffix. The doubled quotes become single quotes inside the Arguments attribute. Both
            // commands append to Root/commands.txt, so a test can read back what ran.
            File.WriteAllText(file, string.Format(@"<ZenveVikApp>
  <Languages><Language>DE</Language></Languages>
  <SccmSites>
    <SccmSite DisplayName='Test' HostName='{1}' DevelopmentDirectory='{0}/dev' DeploymentDirectory='{0}/deploy' LocalizedDescriptionPattern='%ProductName% of %Manufacturer%'>
      <DistributionPointGroup>All</DistributionPointGroup>
      <CollectionTemplate Action='Install' />
      <CollectionTemplate Action='Uninstall' Suffix=' Uninstall' />
      <CommandAfterCopy FileName='/bin/sh' Arguments='-c ""echo %DestinationPath% >> {0}/commands.txt""' />
      <CommandAfterRegistration FileName='/bin/sh' Arguments='-c ""echo %ProductName% >> {0}/commands.txt""' />
    </SccmSite>
  </SccmSites>
  <UserCollections LimitingCollection='All Users' RequiredNamePattern='USWR %Manufacturer% %ProductName%{{0}}' AvailableNamePattern='USWA %Manufacturer% %ProductName%{{0}}' />
  <DeviceCollections LimitingCollection='All Systems' RequiredNamePattern='DSWR %Manufacturer% %ProductName%{{0}}' AvailableNamePattern='DSWA %Manufacturer% %ProductName%{{0}}' />
  <MsiConfiguration><ReturnCode Value='0' Type='Success' /><ReturnCode Value='3010' Type='SoftReboot' /></MsiConfiguration>
  <LauncherRegistration WorkDirectory='{0}/work' Manufacturer='Velvenor' ProductName='Launcher' ProductVersionDownloadPath='file://{0}/version.txt'
                        PathRegistry='SOFTWARE\Velvenor' CollectionCode='DSWR' LogDirectory='C:\Logs'><CustomParam>A=1</CustomParam></LauncherRegistration>
</ZenveVikApp>", Root, HostName));
            // Must follow the write above, since ConfigManager reads the file in its constructor.
            Config = new ConfigManager(file);
        }

        /// <summary>
        /// Makes dev/Manufacturer/folderName with the given files ("Msi_ML_X86/Tool.msi"), or
        /// folders when a name ends with '/'.
        /// </summary>
        public string MakePackage(string folderName, params string[] files)
        {
            // The manufacturer folder is the text before the first '_'. For example, "Msi_ML_X86"
            // gives Root/dev/Msi/Msi_ML_X86, and a name with no '_' is used whole for both levels.
            string path = Path.Combine(Root, "dev", folderName.Split('_')[0], folderName);
            foreach (var file in files)
            {
                string fullName = Path.Combine(path, file);
                // For a name ending in '/', GetDirectoryName strips only the trailing separator,
                // so the folder itself is created.
                Directory.CreateDirectory(Path.GetDirectoryName(fullName));
                if (!file.EndsWith("/"))
                {
                    // The content is the relative name, so no file is empty.
                    File.WriteAllText(fullName, file);
                }
            }
            return path;
        }

        public SccmProxy Connect()
        {
            var proxy = new SccmProxy();
            // No user name or password is given.
            proxy.Connect(HostName, null, null);
            return proxy;
        }

        public void Dispose()
        {
            // Recursive, so package folders and commands.txt go with Root.
            Directory.Delete(Root, true);
        }
    }
}
