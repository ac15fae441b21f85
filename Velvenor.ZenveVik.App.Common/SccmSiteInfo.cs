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
        public CustomCommand CommandAfterFolderCreated { get; set; }
    }
}
