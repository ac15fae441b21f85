/*
 * Settings the application reads from its configuration: SCCM sites, languages, templates,
 * interface language, custom requirements, and the settings for registering the launcher and for
 * script and msi deployment types. DeploymentConfigReader takes the return codes for each kind
 * from ScriptConfiguration or MsiConfiguration.
 */
using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.Common
{
    public interface IConfigManager : ICollectionConfigManager
    {
        IEnumerable<SccmSiteInfo> SccmSites { get; }
        IEnumerable<string> Languages { get; }
        string DocumentationTemplate { get; }
        string DeployTemplatePhysical { get; }
        string DeployTemplateVirtual { get; }
        string GuiLanguage { get; }
        IEnumerable<CustomRequirement> CustomRequirements { get; }
        LauncherRegistrationConfiguration LauncherRegistrationConfiguration { get; }
        ScriptConfiguration ScriptConfiguration { get; }
        MsiConfiguration MsiConfiguration { get; }
    }

    public class ScriptConfiguration
    {
        /// <summary>
        /// The reader applies this flag to every config it builds, App-V and msi ones included.
        /// </summary>
        public bool PersistContentInClientCache { get; set; }
        public IEnumerable<ReturnCode> ReturnCodes { get; set; }
    }

    public class MsiConfiguration
    {
        /// <summary>
        /// Used instead of the script codes whenever a folder holds an .msi file.
        /// </summary>
        public IEnumerable<ReturnCode> ReturnCodes { get; set; }
    }

    /// <summary>
    /// How the launcher is registered: where its versions are read, how it is named and installed.
    /// </summary>
    public class LauncherRegistrationConfiguration
    {
        public string WorkDirectory { get; set; }
        public string LauncherManufacturer { get; set; }
        public string LauncherProductName { get; set; }
        /// <summary>An address that answers "version;address of the zip".</summary>
        public string ProductVersionDownloadPath { get; set; }
        public string PathRegistry { get; set; }
        public string CollectionCode { get; set; }
        public string LicenseKey { get; set; }
        public string LogDirectory { get; set; }
        public IEnumerable<string> CustomParams { get; set; }
    }
}
