using Velvenor.ZenveVik.App.Common;
using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Cached deploymentType informations
    /// </summary>
    internal class CachePrepareLauncherConfig : AbstractCache
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CachePrepareLauncherConfig"/> class.
        /// </summary>
        public CachePrepareLauncherConfig(CacheType type)
            : base(type)
        {
            // Both lists start empty, never null. DoClear resets only DeploymentConfigs, so these
            // two lists keep their contents across Clear.
            UserControlList = new List<LauncherConfigUserControl>();
            GeneratedConfigFiles = new List<string>();
        }

        #endregion Constructors

        #region Accessors

        /// <summary>
        /// Gets or sets the deployment type configuration
        /// </summary>
        public IEnumerable<AbstractDeploymentConfig> DeploymentConfigs { get; set; }

        public List<LauncherConfigUserControl> UserControlList { get; set; }
        public List<string> GeneratedConfigFiles { get; set; }

        #endregion Accessors

        #region Methods

        /// <summary>
        /// Dispose cache values
        /// </summary>
        protected override void DoClear()
        {
            this.DeploymentConfigs = null;
        }

        #endregion Methods
    }
}
