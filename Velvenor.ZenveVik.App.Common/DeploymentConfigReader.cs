/*
 * Turns a package folder into deployment configs: each subfolder whose name parses as a deployment
 * type yields one config, built from the files it holds. Folders and files are sorted ordinally,
 * so the same content always yields the same order and the same chosen file. The configuration
 * manager supplies the client cache flag and the return codes, and the product names the registry
 * key of the detection method. Problems in a folder end up in the config's Warning rather than in
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// Reads one deployment config per deployment type folder of a package
    /// (InstallationType_Language[_ConfigurationName]_Architecture); other folders are left out.
    /// The kind comes from the setup file in the folder: an .appv file, else an .msi file, else a
    /// script or program.
    /// </summary>
    public static class DeploymentConfigReader
    {
        /// <summary>
        /// Compared after lowercasing, so SETUP.CMD counts as a script; .msi and .appv files are
        /// looked for separately.
        /// </summary>
        private static readonly string[] ScriptExtensions = { ".cmd", ".bat", ".ps1", ".exe" };

        public static IEnumerable<AbstractDeploymentConfig> Read(string applicationPath, IConfigManager configManager, ProductInfo product)
        {
            var configs = new List<AbstractDeploymentConfig>();
            // Ordinal sorting keeps the order independent of culture and of the order the file
            // system returns.
            foreach (var directory in Directory.GetDirectories(applicationPath).OrderBy(x => x, StringComparer.Ordinal))
            {
                DeploymentTypeInfo info = ParseFolderName(Path.GetFileName(directory));
                if (info != null)
                {
                    configs.Add(Read(directory, info, configManager, product));
                }
            }
            return configs;
        }

        private static AbstractDeploymentConfig Read(string directory, DeploymentTypeInfo info, IConfigManager configManager, ProductInfo product)
        {
            // Only names are kept: the App-V path is rebuilt with Path.Combine, while the program
            // commands below hold the bare name.
            string[] files = Directory.GetFiles(directory).Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal).ToArray();
            string[] appVFiles = files.Where(x => x.EndsWith(".appv", StringComparison.OrdinalIgnoreCase)).ToArray();
            // An App-V file wins over any .msi or script in the same folder.
            if (appVFiles.Length > 0)
            {
                return new AppVDeploymentConfig(info)
                {
                    AppVFile = Path.Combine(directory, appVFiles[0]),
                    PersistContentInClientCache = configManager.ScriptConfiguration.PersistContentInClientCache,
                    Warning = SeveralFilesWarning(appVFiles, directory),
                };
            }

            string[] msiFiles = files.Where(x => x.EndsWith(".msi", StringComparison.OrdinalIgnoreCase)).ToArray();
            // Any .msi file makes the scripts irrelevant; the script extensions count only when
            // there is none.
            string[] setupFiles = msiFiles.Length > 0 ? msiFiles : files.Where(x => ScriptExtensions.Contains(Path.GetExtension(x).ToLowerInvariant())).ToArray();
            // Detection key example: product M_P_1.0_2 and folder Script_en_A give
            // SOFTWARE\M\M_P_1.0_2_Script_en_A, with DWord value Installed and "1". The cache flag
            // comes from ScriptConfiguration for every kind.
            var config = new ScriptDeploymentConfig(info, msiFiles.Length > 0 ? DeploymentConfigType.Msi : DeploymentConfigType.Script)
            {
                PersistContentInClientCache = configManager.ScriptConfiguration.PersistContentInClientCache,
                ReturnCodes = msiFiles.Length > 0 ? configManager.MsiConfiguration.ReturnCodes : configManager.ScriptConfiguration.ReturnCodes,
                DetectionMethod = new RegistryDetectionMethod(string.Format(@"SOFTWARE\{0}\{1}_{2}", product.Manufacturer, product.Join('_'), info.Join('_')), RegistryValueKind.DWord, "Installed", "1"),
                Warning = setupFiles.Length == 0 ? string.Format("No setup file was found in '{0}'.", directory) : SeveralFilesWarning(setupFiles, directory),
            };
            if (msiFiles.Length > 0)
            {
                // msiexec /i installs and /x removes the ordinal-first .msi, and /qn runs it with
                // no user interface.
                config.InstallationProgram = string.Format("msiexec /i \"{0}\" /qn", msiFiles[0]);
                config.UninstallProgram = string.Format("msiexec /x \"{0}\" /qn", msiFiles[0]);
            }
            else if (setupFiles.Length > 0)
            {
                // A script gets only a quoted install command, and UninstallProgram stays null.
                // With no setup file both stay null and the warning says so.
                config.InstallationProgram = string.Format("\"{0}\"", setupFiles[0]);
            }
            return config;
        }

        private static string SeveralFilesWarning(string[] setupFiles, string directory)
        {
            // Null for a single file, so one candidate adds no warning.
            return setupFiles.Length > 1 ? string.Format("Several setup files were found in '{0}': {1}.", directory, string.Join(", ", setupFiles)) : null;
        }

        private static DeploymentTypeInfo ParseFolderName(string folderName)
        {
            string[] parts = folderName.Split('_');
            InstallationType installationType;
            Architecture architecture;
            // Three parts mean no configuration name, and four put it third. The first part must
            // name an InstallationType and the last an Architecture, case ignored, or the folder
            // is skipped. Enum.TryParse also accepts numeric text such as "0".
            if (parts.Length < 3 || parts.Length > 4
                || !Enum.TryParse(parts[0], true, out installationType)
                || !Enum.TryParse(parts[parts.Length - 1], true, out architecture))
            {
                return null;
            }
            // Example: Script_de_Office_A gives Script, "de", A and "Office", while Msi_en_A gives
            // an empty configuration name; the language part is not checked.
            return new DeploymentTypeInfo(installationType, parts[1], architecture, parts.Length == 4 ? parts[2] : string.Empty);
        }
    }
}
