// STAND-IN for the Configuration Manager site server's data classes: only the members that
// the ZenveVik App tools call, kept by the stand-in SccmProxy in this folder.
using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.Sccm
{
    public class ApplicationInfo
    {
        public string ModelName { get; set; }
        public bool IsSuperseding { get; set; }
    }

    public class ApplicationData
    {
        public ApplicationData(string name, string manufacturer, string version, string title, string description, string language, bool autoInstall, IDictionary<string, bool> supersededAppModelNames)
        {
            Name = name;
            Manufacturer = manufacturer;
            Version = version;
            Description = description;
            SupersededAppModelNames = supersededAppModelNames;
        }

        public string Name { get; private set; }
        public string Manufacturer { get; private set; }
        public string Version { get; private set; }
        public string Description { get; private set; }
        /// <summary>App model name of each superseded application, with its uninstall flag.</summary>
        public IDictionary<string, bool> SupersededAppModelNames { get; private set; }
    }

    public abstract class AbstractDeploymentData
    {
        protected AbstractDeploymentData(string applicationName, string name, int architecture, int primaryDeviceCondition, IEnumerable<string> cultures, IEnumerable<CustomRequirement> customRequirements, bool persistContentInClientCache)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class ScriptDeploymentData : AbstractDeploymentData
    {
        public ScriptDeploymentData(string applicationName, string name, int architecture, int primaryDeviceCondition, IEnumerable<string> cultures, IEnumerable<CustomRequirement> customRequirements, bool persistContentInClientCache, string contentPath, IEnumerable<string> files, string installCommand, string uninstallCommand, bool runAs32Bit, HashSet<SccmExitCode> exitCodes, AbstractDetectionMethod detectionMethod)
            : base(applicationName, name, architecture, primaryDeviceCondition, cultures, customRequirements, persistContentInClientCache)
        {
            ContentPath = contentPath;
            Files = files;
            InstallCommand = installCommand;
            UninstallCommand = uninstallCommand;
            ExitCodes = exitCodes;
            DetectionMethod = detectionMethod;
        }

        public string ContentPath { get; private set; }
        public IEnumerable<string> Files { get; private set; }
        public string InstallCommand { get; private set; }
        public string UninstallCommand { get; private set; }
        public HashSet<SccmExitCode> ExitCodes { get; private set; }
        public AbstractDetectionMethod DetectionMethod { get; private set; }
    }

    public class AppVDeploymentData : AbstractDeploymentData
    {
        public AppVDeploymentData(string applicationName, string name, int architecture, int primaryDeviceCondition, IEnumerable<string> cultures, IEnumerable<CustomRequirement> customRequirements, bool persistContentInClientCache, string appVFile, int deploymentOptionFastNetwork)
            : base(applicationName, name, architecture, primaryDeviceCondition, cultures, customRequirements, persistContentInClientCache)
        {
            AppVFile = appVFile;
        }

        public string AppVFile { get; private set; }
    }

    /// <summary>
    /// Codes with the same value are one code.
    /// </summary>
    public class SccmExitCode
    {
        public SccmExitCode(int value, int codeType, string name, string description)
        {
            Value = value;
            CodeType = codeType;
        }

        public int Value { get; private set; }
        public int CodeType { get; private set; }

        public override bool Equals(object obj)
        {
            return obj is SccmExitCode other && other.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value;
        }
    }

    public enum RegistryValueType
    {
        String = 0,
        Dword,
    }

    public abstract class AbstractDetectionMethod
    {
    }

    public class RegistryDetectionMethod : AbstractDetectionMethod
    {
        public RegistryDetectionMethod(string key, string valueName, RegistryValueType type, string value)
        {
            Key = key;
            ValueName = valueName;
            Type = type;
            Value = value;
        }

        public string Key { get; private set; }
        public string ValueName { get; private set; }
        public RegistryValueType Type { get; private set; }
        public string Value { get; private set; }
    }

    public class CustomRequirement
    {
        public string Name { get; set; }
        public string RegistryHive { get; set; }
        public string RegistryKey { get; set; }
        public string RegistryValueName { get; set; }
        public string Value { get; set; }
        public bool Is64Bit { get; set; }
    }
}
