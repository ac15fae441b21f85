/*
 * Describes a deployment type as a package is registered: enums for its kind, streaming option,
 * device condition, detection method and return code meaning, the requirements a client must meet,
 * and a config hierarchy under AbstractDeploymentConfig. DeploymentConfigReader builds the
 * configs. Each config copies the name parts of a DeploymentTypeInfo and starts with requirements
 * that hold only its architecture, no language codes and no custom requirements.
 * ScriptDeploymentConfig adds programs, a detection method and return codes, while
 * AppVDeploymentConfig adds the package file and its fast-network option.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// Msi and Script configs are ScriptDeploymentConfig, AppV configs AppVDeploymentConfig.
    /// </summary>
    public enum DeploymentConfigType
    {
        /// <summary>
        /// The value is picked from the setup files found in the folder, so it can differ from the
        /// InstallationType in the folder name.
        /// </summary>
        Msi = 0,
        Script,
        AppV,
    }

    public enum DeploymentOptionFastNetwork
    {
        Download = 0,
        Stream,
    }

    public enum PrimaryDeviceCondition
    {
        None = 0,
        Server,
    }

    public static class PrimaryDeviceConditionFormatter
    {
        public static string ToString(PrimaryDeviceCondition condition)
        {
            // Gives the member name, such as "Server"; a number with no member comes back as its
            // digits.
            return condition.ToString();
        }
    }

    public enum DetectionMethodType
    {
        Registry = 0,
    }

    public enum ReturnCodeType
    {
        Success = 0,
        Failure,
        SoftReboot,
        HardReboot,
    }

    /// <summary>
    /// Pairs a program's exit code Value with its meaning in CodeType; the lists come from the
    /// configuration manager.
    /// </summary>
    public class ReturnCode
    {
        public int Value { get; set; }
        public ReturnCodeType CodeType { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public abstract class AbstractDetectionMethod
    {
        protected AbstractDetectionMethod(DetectionMethodType type)
        {
            Type = type;
        }

        public DetectionMethodType Type { get; private set; }
    }

    public class RegistryDetectionMethod : AbstractDetectionMethod
    {
        /// <summary>
        /// Value is kept as text whatever ValueKind is; the reader passes DWord with "1".
        /// </summary>
        public RegistryDetectionMethod(string key, RegistryValueKind valueKind, string valueName, string value)
            : base(DetectionMethodType.Registry)
        {
            Key = key;
            ValueKind = valueKind;
            ValueName = valueName;
            Value = value;
        }

        public string Key { get; set; }
        public RegistryValueKind ValueKind { get; set; }
        public string ValueName { get; set; }
        public string Value { get; set; }
    }

    public class Requirements
    {
        /// <summary>
        /// Set from the folder's architecture when a config is built.
        /// </summary>
        public Architecture Architecture { get; set; }
        public PrimaryDeviceCondition PrimaryDeviceCondition { get; set; }
        /// <summary>Empty means all languages.</summary>
        public HashSet<string> Iso639LanguageCodes { get; set; }
        public IEnumerable<CustomRequirement> CustomRequirements { get; set; }
    }

    public class RegistryEntry
    {
        public string Hive { get; set; }
        public string Key { get; set; }
        public string ValueName { get; set; }
    }

    public class RequirementOption
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool Selected { get; set; }
    }

    public class RequirementOptions : List<RequirementOption>
    {
        /// <summary>
        /// The first option with Selected set. It is null when the list is empty or none is
        /// selected, and only the first counts when several are selected.
        /// </summary>
        public RequirementOption SelectedOption => this.FirstOrDefault(x => x.Selected);
    }

    /// <summary>
    /// A requirement from the configuration: a registry value on the client that must hold the
    /// value of the selected option.
    /// </summary>
    public class CustomRequirement
    {
        public string Name { get; set; }
        public bool IsRequired { get; set; }
        public bool Is64Bit { get; set; }
        public RegistryEntry RegistryEntry { get; set; }
        public RequirementOptions Options { get; set; }

        public CustomRequirement Clone()
        {
            // MemberwiseClone is shallow, so the clone shares the RegistryEntry object with the
            // original; only Options is rebuilt below.
            var clone = (CustomRequirement)MemberwiseClone();
            clone.Options = new RequirementOptions();
            // Each option is copied, so selecting an option on the clone leaves the original's
            // choice unchanged; a null Options makes Select throw ArgumentNullException.
            clone.Options.AddRange(Options.Select(x => new RequirementOption { Name = x.Name, Value = x.Value, Selected = x.Selected }));
            return clone;
        }
    }

    /// <summary>
    /// A deployment type of a package as read from its folder; Warning tells why the folder does
    /// not give a clean one.
    /// </summary>
    public abstract class AbstractDeploymentConfig : DeploymentTypeInfo
    {
        protected AbstractDeploymentConfig(DeploymentTypeInfo info, DeploymentConfigType type)
            : base(info.InstallationType, info.Language, info.Architecture, info.ConfigurationName)
        {
            Type = type;
            Requirements = new Requirements
            {
                Architecture = info.Architecture,
                Iso639LanguageCodes = new HashSet<string>(),
                CustomRequirements = new List<CustomRequirement>(),
            };
        }

        public DeploymentConfigType Type { get; private set; }
        /// <summary>
        /// Null when nothing is wrong; the reader sets it for a missing setup file or for several
        /// candidates.
        /// </summary>
        public string Warning { get; set; }
        public Requirements Requirements { get; set; }
        public bool PersistContentInClientCache { get; set; }
    }

    public class ScriptDeploymentConfig : AbstractDeploymentConfig
    {
        public ScriptDeploymentConfig(DeploymentTypeInfo info, DeploymentConfigType type)
            : base(info, type)
        {
            // Starts empty; the reader replaces it with the configured Msi or Script return codes.
            ReturnCodes = new List<ReturnCode>();
        }

        public string InstallationProgram { get; set; }
        public string UninstallProgram { get; set; }
        public bool RunProgramAs32BitProcess { get; set; }
        public AbstractDetectionMethod DetectionMethod { get; set; }
        public IEnumerable<ReturnCode> ReturnCodes { get; set; }
    }

    public class AppVDeploymentConfig : AbstractDeploymentConfig
    {
        public AppVDeploymentConfig(DeploymentTypeInfo info)
            : base(info, DeploymentConfigType.AppV)
        {
        }

        public string AppVFile { get; set; }
        public DeploymentOptionFastNetwork DeploymentOptionFastNetwork { get; set; }
    }
}
