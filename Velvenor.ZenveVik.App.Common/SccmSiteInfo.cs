using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.Common
{
    /// <summary>
    /// A configured site with its shares; a command that is not configured is null.
    /// </summary>
    public class SccmSiteInfo
    {
        public string DisplayName { get; set; }
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DevelopmentDirectory { get; set; }
        public string DeploymentDirectory { get; set; }
        /// <summary>Product placeholders such as %ProductName%.</summary>
        public string LocalizedDescriptionPattern { get; set; }
        public IEnumerable<string> DistributionPointGroups { get; set; }
        public IEnumerable<CollectionTemplate> CollectionTemplates { get; set; }
        public CustomCommand CommandAfterFolderCreated { get; set; }
        public CustomCommand CommandAfterCopy { get; set; }
        public CustomCommand CommandAfterRegistration { get; set; }
        public CustomCommand CommandAfterAddingCollection { get; set; }
    }
}
