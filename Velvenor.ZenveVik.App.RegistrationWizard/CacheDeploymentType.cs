using Velvenor.ZenveVik.App.Common;
using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Cached deploymentType informations
    /// </summary>
    internal class CacheDeploymentType : AbstractCache
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheDeploymentType"/> class.
        /// </summary>
        public CacheDeploymentType(CacheType type)
            : base(type)
        {
        }

        #endregion Constructors

        #region Accessors

        /// <summary>
        /// Gets or sets the deployment type configuration
        /// </summary>
        public IEnumerable<AbstractDeploymentConfig> DeploymentConfigs { get; set; }

        #endregion Accessors

        #region Methods

        /// <summary>
        /// Dispose cache values
        /// </summary>
        protected override void DoClear()
        {
            // Null before the first assignment and after Clear; readers must treat null as no
            // configuration loaded.
            this.DeploymentConfigs = null;
        }

        #endregion Methods
    }
}
