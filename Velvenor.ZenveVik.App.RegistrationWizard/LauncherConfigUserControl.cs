using Velvenor.ZenveVik.App.RegistrationWizard.PrepareLauncherConfig;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Holds the task user controls of one launcher configuration
    /// </summary>
    public class LauncherConfigUserControl
    {
        #region Properties

        /// <summary>
        /// Gets or sets the pre install task control
        /// </summary>
        public UserControlPreInstallTask UserControlPreInstallTask { get; set; }

        /// <summary>
        /// Gets or sets the install task control
        /// </summary>
        public UserControlInstallTask UserControlInstallTask { get; set; }

        /// <summary>
        /// Gets or sets the post install task control
        /// </summary>
        public UserControlPostInstallTask UserControlPostInstallTask { get; set; }

        /// <summary>
        /// Gets or sets the pre uninstall task control
        /// </summary>
        public UserControlPreUninstallTask UserControlPreUninstallTask { get; set; }

        /// <summary>
        /// Gets or sets the uninstall task control
        /// </summary>
        public UserControlUninstallTask UserControlUninstallTask { get; set; }

        /// <summary>
        /// Gets or sets the post uninstall task control
        /// </summary>
        public UserControlPostUninstallTask UserControlPostUninstallTask { get; set; }

        #endregion Properties
    }
}
