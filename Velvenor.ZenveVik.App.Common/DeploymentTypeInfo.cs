/*
 * Holds the four parts of a deployment type folder name and rebuilds the name from them. Join and
 * DisplayName serve keys and display, and equality goes through the '_' joined name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// A deployment type as named by its folder: InstallationType_Language[_ConfigurationName]_Architecture.
    /// </summary>
    public class DeploymentTypeInfo
    {
        public DeploymentTypeInfo(InstallationType installationType, string language, Architecture architecture, string configurationName)
        {
            InstallationType = installationType;
            Language = language;
            Architecture = architecture;
            ConfigurationName = configurationName;
        }

        public InstallationType InstallationType { get; private set; }
        public string Language { get; private set; }
        public Architecture Architecture { get; private set; }
        public string ConfigurationName { get; private set; }

        public string DisplayName => Join(' ');

        /// <summary>
        /// An empty configuration name leaves no part, so the name always ends with the architecture.
        /// </summary>
        public string Join(char separator)
        {
            var parts = new List<string> { InstallationType.ToString(), Language, ConfigurationName, Architecture.ToString() };
            // Null or empty parts are left out: Script, "en", "" and A join with '_' to
            // Script_en_A.
            return string.Join(separator.ToString(), parts.Where(x => !string.IsNullOrEmpty(x)));
        }

        public override bool Equals(object obj)
        {
            // Equal when the '_' names match exactly, case included. GetHashCode hashes the same
            // text, so Equals and GetHashCode agree in hashed collections.
            return obj is DeploymentTypeInfo other && Join('_') == other.Join('_');
        }

        public override int GetHashCode()
        {
            return Join('_').GetHashCode();
        }
    }
}
