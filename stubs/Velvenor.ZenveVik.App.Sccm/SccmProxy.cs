// STAND-IN for the Configuration Manager site server, which commands other machines and whose
// SDK is not to be had here. It keeps what it is given (applications with their deployment
// types, distribution point groups, collections, deployments) in a plain text file per host
// name, one tab-separated record per line, in the folder named by the environment variable
// ZENVEVIK_SITE_DIRECTORY (default: <temp>/zenvevik-site). Every answer comes from that file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Velvenor.ZenveVik.App.Sccm
{
    public interface ISccmCollectionProxy
    {
        bool IsDeploymentExisting(string applicationName, string collectionName);

        void CreateCollection(string name, string path, string prefix, int collectionType, string limitingCollection);

        void CreateDeployment(string collectionName, string applicationId, string applicationName, bool isRequired, bool notifyUser, bool wolEnabled, bool isInstall, bool isSupersedingUninstall);
    }

    public class SccmProxy : ISccmCollectionProxy
    {
        private string stateFile;

        private static string StateDirectory => Environment.GetEnvironmentVariable("ZENVEVIK_SITE_DIRECTORY") ?? Path.Combine(Path.GetTempPath(), "zenvevik-site");

        /// <summary>
        /// An empty host name is refused.
        /// </summary>
        public bool Connect(string hostName, string userName, string password)
        {
            if (string.IsNullOrWhiteSpace(hostName))
            {
                stateFile = null;
                return false;
            }
            Directory.CreateDirectory(StateDirectory);
            stateFile = Path.Combine(StateDirectory, hostName + ".txt");
            return true;
        }

        public void Disconnect()
        {
            stateFile = null;
        }

        public bool IsApplicationNameExisting(string name)
        {
            return Records("Application").Any(x => x[2] == name);
        }

        public ApplicationInfo GetApplicationByName(string name)
        {
            string[] application = Records("Application").FirstOrDefault(x => x[2] == name);
            if (application == null)
            {
                throw new InvalidOperationException(string.Format("The application '{0}' does not exist on the site.", name));
            }
            return new ApplicationInfo { ModelName = application[1], IsSuperseding = application[6].Length > 0 };
        }

        /// <summary>
        /// Applications of the manufacturer whose name continues with the product name; the key is
        /// the app model name, the value the application name.
        /// </summary>
        public IDictionary<string, string> GetApplicationsByManufacturerAndProductName(string manufacturer, string productName)
        {
            return Records("Application")
                .Where(x => x[3] == manufacturer && x[2].StartsWith(string.Format("{0} {1} ", manufacturer, productName), StringComparison.OrdinalIgnoreCase))
                .ToDictionary(x => x[1], x => x[2]);
        }

        public IEnumerable<string> GetDeploymentTypesByApplication(string applicationId)
        {
            return Records("DeploymentType").Where(x => x[1] == applicationId).Select(x => x[2]).ToList();
        }

        public string AddApplication(ApplicationData application, Image icon, AbstractDeploymentData[] deploymentTypes)
        {
            if (IsApplicationNameExisting(application.Name))
            {
                throw new InvalidOperationException(string.Format("The application '{0}' exists already.", application.Name));
            }
            string id = "Application_" + Guid.NewGuid().ToString("N");
            var lines = new List<string[]>
            {
                new[] { "Application", id, application.Name, application.Manufacturer, application.Version, application.Description,
                    string.Join(",", application.SupersededAppModelNames.Select(x => x.Key + "=" + (x.Value ? "Uninstall" : "Keep"))) },
            };
            foreach (var deploymentType in deploymentTypes)
            {
                var script = deploymentType as ScriptDeploymentData;
                var detection = script?.DetectionMethod as RegistryDetectionMethod;
                lines.Add(script == null
                    ? new[] { "DeploymentType", id, deploymentType.Name, "AppV", ((AppVDeploymentData)deploymentType).AppVFile }
                    : new[] { "DeploymentType", id, deploymentType.Name, "Script", script.ContentPath, string.Join("|", script.Files.Select(Path.GetFileName)),
                        script.InstallCommand, script.UninstallCommand,
                        detection == null ? string.Empty : string.Join(";", detection.Key, detection.ValueName, detection.Type, detection.Value),
                        string.Join(",", script.ExitCodes.Select(x => x.Value + ":" + x.CodeType)) });
            }
            Append(lines.ToArray());
            return id;
        }

        public void AssignDistributionPointGroups(string applicationId, IEnumerable<string> groups)
        {
            Append(groups.Select(x => new[] { "DistributionPointGroup", applicationId, x }).ToArray());
        }

        public bool IsCollectionExisting(string name)
        {
            return Records("Collection").Any(x => x[1] == name);
        }

        public bool IsDeploymentExisting(string applicationName, string collectionName)
        {
            return Records("Deployment").Any(x => x[1] == collectionName && x[3] == applicationName);
        }

        public void CreateCollection(string name, string path, string prefix, int collectionType, string limitingCollection)
        {
            if (IsCollectionExisting(name))
            {
                throw new InvalidOperationException(string.Format("The collection '{0}' exists already.", name));
            }
            Append(new[] { "Collection", name, path, prefix, collectionType == 0 ? "User" : "Device", limitingCollection });
        }

        public void CreateDeployment(string collectionName, string applicationId, string applicationName, bool isRequired, bool notifyUser, bool wolEnabled, bool isInstall, bool isSupersedingUninstall)
        {
            if (!IsCollectionExisting(collectionName))
            {
                throw new InvalidOperationException(string.Format("The collection '{0}' does not exist.", collectionName));
            }
            Append(new[] { "Deployment", collectionName, applicationId, applicationName, isRequired ? "Required" : "Available", isInstall ? "Install" : "Uninstall" });
        }

        private IEnumerable<string[]> Records(string kind)
        {
            if (stateFile == null)
            {
                throw new InvalidOperationException("Not connected to a site.");
            }
            if (!File.Exists(stateFile))
            {
                return new string[0][];
            }
            return File.ReadAllLines(stateFile).Select(x => x.Split('\t')).Where(x => x[0] == kind).ToList();
        }

        private void Append(params string[][] records)
        {
            Records("Application");
            File.AppendAllLines(stateFile, records.Select(x => string.Join("\t", x.Select(v => (v ?? string.Empty).Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' ')))));
        }
    }
}
