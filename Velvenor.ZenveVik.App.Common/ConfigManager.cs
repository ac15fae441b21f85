/*
 * Loads the application configuration from one XML file, entirely inside the constructor. Each
 * section is read into a property: sites with their collection templates and custom commands,
 * custom requirements, script and MSI return codes, user and device collection settings, and the
 * launcher registration. After that the object does no further file access. A missing element or
 * attribute generally yields null, an empty list or a fixed default rather than an error.
 * Malformed values throw from the constructor. GetCollectionPath only picks a folder from the
 * collection settings already loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// Reads the configuration from one XML file (see the example shipped beside each program).
    /// </summary>
    public class ConfigManager : IConfigManager
    {
        public ConfigManager(string fileName)
        {
            // XDocument.Load throws on a missing file or malformed XML. The name of the root
            // element is not checked.
            XElement root = XDocument.Load(fileName).Root;
            // The explicit string cast of an XElement yields null when the element is missing, and
            // the same holds for attributes below.
            GuiLanguage = (string)root.Element("GuiLanguage");
            // Elements on a sequence yields nothing when Languages is absent, so the result is an
            // empty list, not null.
            Languages = root.Elements("Languages").Elements("Language").Select(x => x.Value).ToList();
            DocumentationTemplate = (string)root.Element("DocumentationTemplate");
            DeployTemplatePhysical = (string)root.Element("DeployTemplatePhysical");
            DeployTemplateVirtual = (string)root.Element("DeployTemplateVirtual");
            // Action is parsed case-sensitively. A missing Action throws, and so does an unknown
            // one. The bool? casts accept XML booleans such as "true" or "1" and throw on other
            // text. The four commands are null when their elements are absent. ToList reads
            // everything now, so a bad value fails here rather than on later enumeration.
            SccmSites = root.Elements("SccmSites").Elements("SccmSite").Select(x => new SccmSiteInfo
            {
                DisplayName = (string)x.Attribute("DisplayName"),
                HostName = (string)x.Attribute("HostName"),
                UserName = (string)x.Attribute("UserName"),
                Password = (string)x.Attribute("Password"),
                DevelopmentDirectory = (string)x.Attribute("DevelopmentDirectory"),
                DeploymentDirectory = (string)x.Attribute("DeploymentDirectory"),
                LocalizedDescriptionPattern = (string)x.Attribute("LocalizedDescriptionPattern"),
                DistributionPointGroups = x.Elements("DistributionPointGroup").Select(g => g.Value).ToList(),
                CollectionTemplates = x.Elements("CollectionTemplate").Select(t => new CollectionTemplate
                {
                    Action = (CollectionAction)Enum.Parse(typeof(CollectionAction), (string)t.Attribute("Action")),
                    Suffix = (string)t.Attribute("Suffix") ?? string.Empty,
                    NotifyUser = (bool?)t.Attribute("NotifyUser") ?? false,
                    WolEnabled = (bool?)t.Attribute("WolEnabled") ?? false,
                }).ToList(),
                CommandAfterFolderCreated = ReadCommand(x.Element("CommandAfterFolderCreated")),
                CommandAfterCopy = ReadCommand(x.Element("CommandAfterCopy")),
                CommandAfterRegistration = ReadCommand(x.Element("CommandAfterRegistration")),
                CommandAfterAddingCollection = ReadCommand(x.Element("CommandAfterAddingCollection")),
            }).ToList();
            // A RegistryEntry is always built, with null parts when the Hive, Key or ValueName
            // attributes are missing. Both flags default to false.
            CustomRequirements = root.Elements("CustomRequirements").Elements("CustomRequirement").Select(x =>
            {
                var options = new RequirementOptions();
                options.AddRange(x.Elements("Option").Select(o => new RequirementOption { Name = (string)o.Attribute("Name"), Value = (string)o.Attribute("Value") }));
                return new CustomRequirement
                {
                    Name = (string)x.Attribute("Name"),
                    IsRequired = (bool?)x.Attribute("IsRequired") ?? false,
                    Is64Bit = (bool?)x.Attribute("Is64Bit") ?? false,
                    RegistryEntry = new RegistryEntry { Hive = (string)x.Attribute("Hive"), Key = (string)x.Attribute("Key"), ValueName = (string)x.Attribute("ValueName") },
                    Options = options,
                };
            }).ToList();
            // script may be null. The ?. keeps this from throwing, giving false and an empty
            // return-code list.
            XElement script = root.Element("ScriptConfiguration");
            ScriptConfiguration = new ScriptConfiguration
            {
                PersistContentInClientCache = (bool?)script?.Attribute("PersistContentInClientCache") ?? false,
                ReturnCodes = ReadReturnCodes(script),
            };
            // With the test configuration this yields two codes: 0 as Success and 3010 as
            // SoftReboot.
            MsiConfiguration = new MsiConfiguration { ReturnCodes = ReadReturnCodes(root.Element("MsiConfiguration")) };
            // A missing section still gives an object, with all its fields null, so
            // GetCollectionPath and the name patterns never meet a null configuration.
            UserCollectionConfiguration = ReadCollectionConfiguration(root.Element("UserCollections"));
            DeviceCollectionConfiguration = ReadCollectionConfiguration(root.Element("DeviceCollections"));
            // An absent section is replaced by an empty element, so every launcher attribute reads
            // as null and CustomParams is empty.
            XElement launcher = root.Element("LauncherRegistration") ?? new XElement("LauncherRegistration");
            LauncherRegistrationConfiguration = new LauncherRegistrationConfiguration
            {
                WorkDirectory = (string)launcher.Attribute("WorkDirectory"),
                LauncherManufacturer = (string)launcher.Attribute("Manufacturer"),
                LauncherProductName = (string)launcher.Attribute("ProductName"),
                ProductVersionDownloadPath = (string)launcher.Attribute("ProductVersionDownloadPath"),
                PathRegistry = (string)launcher.Attribute("PathRegistry"),
                CollectionCode = (string)launcher.Attribute("CollectionCode"),
                LicenseKey = (string)launcher.Attribute("LicenseKey"),
                LogDirectory = (string)launcher.Attribute("LogDirectory"),
                CustomParams = launcher.Elements("CustomParam").Select(p => p.Value).ToList(),
            };
        }

        public IEnumerable<SccmSiteInfo> SccmSites { get; private set; }
        public IEnumerable<string> Languages { get; private set; }
        public string DocumentationTemplate { get; private set; }
        public string DeployTemplatePhysical { get; private set; }
        public string DeployTemplateVirtual { get; private set; }
        public string GuiLanguage { get; private set; }
        public IEnumerable<CustomRequirement> CustomRequirements { get; private set; }
        public LauncherRegistrationConfiguration LauncherRegistrationConfiguration { get; private set; }
        public ScriptConfiguration ScriptConfiguration { get; private set; }
        public MsiConfiguration MsiConfiguration { get; private set; }
        public CollectionConfiguration UserCollectionConfiguration { get; private set; }
        public CollectionConfiguration DeviceCollectionConfiguration { get; private set; }

        /// <summary>
        /// Returns null when the chosen folder attribute was not given.
        /// </summary>
        public string GetCollectionPath(CollectionType collectionType, bool isRequired)
        {
            var configuration = collectionType == CollectionType.User ? UserCollectionConfiguration : DeviceCollectionConfiguration;
            return isRequired ? configuration.RequiredFolder : configuration.AvailableFolder;
        }

        private static CustomCommand ReadCommand(XElement element)
        {
            if (element == null)
            {
                // A null command is skipped by CommandExecutor, so a site without this element
                // runs nothing after that step.
                return null;
            }
            // Timeout defaults to 600. SuccessExitCodes defaults to just 0. Entries are
            // comma-separated and trimmed, so "0, 3010" gives 0 and 3010. An empty entry, as in
            // "0,", makes int.Parse throw.
            return new CustomCommand
            {
                FileName = (string)element.Attribute("FileName"),
                Arguments = (string)element.Attribute("Arguments"),
                Timeout = (int?)element.Attribute("Timeout") ?? 600,
                SuccessExitCodes = ((string)element.Attribute("SuccessExitCodes") ?? "0").Split(',').Select(x => int.Parse(x.Trim())).ToList(),
            };
        }

        private static IEnumerable<ReturnCode> ReadReturnCodes(XElement element)
        {
            // Value is required: the int cast throws when it is missing. Type must match a
            // ReturnCodeType name exactly, including case. Name and Description may be absent.
            return (element?.Elements("ReturnCode") ?? Enumerable.Empty<XElement>()).Select(x => new ReturnCode
            {
                Value = (int)x.Attribute("Value"),
                CodeType = (ReturnCodeType)Enum.Parse(typeof(ReturnCodeType), (string)x.Attribute("Type")),
                Name = (string)x.Attribute("Name"),
                Description = (string)x.Attribute("Description"),
            }).ToList();
        }

        private static CollectionConfiguration ReadCollectionConfiguration(XElement element)
        {
            // The ?. lets a missing section produce all-null settings instead of throwing.
            return new CollectionConfiguration
            {
                LimitingCollection = (string)element?.Attribute("LimitingCollection"),
                RequiredFolder = (string)element?.Attribute("RequiredFolder"),
                AvailableFolder = (string)element?.Attribute("AvailableFolder"),
                RequiredNamePattern = (string)element?.Attribute("RequiredNamePattern"),
                AvailableNamePattern = (string)element?.Attribute("AvailableNamePattern"),
            };
        }
    }
}
