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
            XElement root = XDocument.Load(fileName).Root;
            GuiLanguage = (string)root.Element("GuiLanguage");
            Languages = root.Elements("Languages").Elements("Language").Select(x => x.Value).ToList();
            DocumentationTemplate = (string)root.Element("DocumentationTemplate");
            DeployTemplatePhysical = (string)root.Element("DeployTemplatePhysical");
            DeployTemplateVirtual = (string)root.Element("DeployTemplateVirtual");
            SccmSites = root.Elements("SccmSites").Elements("SccmSite").Select(x => new SccmSiteInfo
            {
                DisplayName = (string)x.Attribute("DisplayName"),
                HostName = (string)x.Attribute("HostName"),
                UserName = (string)x.Attribute("UserName"),
                Password = (string)x.Attribute("Password"),
                DevelopmentDirectory = (string)x.Attribute("DevelopmentDirectory"),
                DeploymentDirectory = (string)x.Attribute("DeploymentDirectory"),
                CommandAfterFolderCreated = ReadCommand(x.Element("CommandAfterFolderCreated")),
            }).ToList();
        }

        public IEnumerable<SccmSiteInfo> SccmSites { get; private set; }
        public IEnumerable<string> Languages { get; private set; }
        public string DocumentationTemplate { get; private set; }
        public string DeployTemplatePhysical { get; private set; }
        public string DeployTemplateVirtual { get; private set; }
        public string GuiLanguage { get; private set; }

        private static CustomCommand ReadCommand(XElement element)
        {
            if (element == null)
            {
                return null;
            }
            return new CustomCommand
            {
                FileName = (string)element.Attribute("FileName"),
                Arguments = (string)element.Attribute("Arguments"),
                Timeout = (int?)element.Attribute("Timeout") ?? 600,
                SuccessExitCodes = ((string)element.Attribute("SuccessExitCodes") ?? "0").Split(',').Select(x => int.Parse(x.Trim())).ToList(),
            };
        }
    }
}
