using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.Common
{
    public interface IConfigManager
    {
        IEnumerable<SccmSiteInfo> SccmSites { get; }
        IEnumerable<string> Languages { get; }
        string DocumentationTemplate { get; }
        string DeployTemplatePhysical { get; }
        string DeployTemplateVirtual { get; }
        string GuiLanguage { get; }
    }
}
