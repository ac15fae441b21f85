using Velvenor.ZenveVik.App.Common;
using System.Collections.Generic;
using System.Net;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Represents cache holding different info for registering Launcher used in msi file generation
    /// </summary>
    internal class CacheLauncherRegistration : AbstractCache
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Sccm Site info
        /// </summary>
        public SccmSiteInfo SccmSiteInfo { get; set; }

        /// <summary>
        /// Gets or sets the registered product info
        /// </summary>
        public ProductInfo RegisteredProductInfo { get; set; }

        /// <summary>
        /// Gets or sets the Launcher product info
        /// </summary>
        public ProductInfo TargetProductInfo { get; set; }

        /// <summary>
        /// Gets or sets the Launcher source path
        /// </summary>
        public string LauncherSourcePath { get; set; }

        /// <summary>
        /// Gets or sets the Launcher source path a local path
        /// </summary>
        public bool IsLocalPath { get; set; }

        /// <summary>
        /// Gets or sets the web proxy for http(s) download
        /// </summary>
        public IWebProxy Proxy { get; set; }

        /// <summary>
        /// Gets or sets the license key information
        /// </summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// Gets or sets the value that tells if we should use defaultLicenseKey
        /// </summary>
        public bool UseDefaultLicenseKey { get; set; }

        /// <summary>
        /// Gets or sets the log directory information
        /// </summary>
        public string LogDirectory { get; set; }

        /// <summary>
        /// Gets or sets the value that tells if we should use defaultLogDirectory
        /// </summary>
        public bool UseDefaultLogDirectory { get; set; }

        /// <summary>
        /// Gets or sets the custom params information
        /// </summary>
        public IEnumerable<string> CustomParams { get; set; }

        /// <summary>
        /// Gets or sets the value that tells if we should use default custom params
        /// </summary>
        public bool UseDefaultCustomParams { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheLauncherRegistration"/> class.
        /// </summary>
        public CacheLauncherRegistration(CacheType type)
            : base(type)
        {
            // Calling DoClear here makes a new instance identical to a cleared one, with all three
            // UseDefault flags true.
            DoClear();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Dispose cache values
        /// </summary>
        protected override void DoClear()
        {
            // IsLocalPath and Proxy are not reset here, so they keep their values across Clear.
            SccmSiteInfo = null;
            RegisteredProductInfo = null;
            TargetProductInfo = null;
            LauncherSourcePath= null;
            LicenseKey = null;
            // LicenseKey, LogDirectory and CustomParams each pair with a UseDefault flag. A reset
            // leaves each value null and its flag true.
            UseDefaultLicenseKey = true;
            LogDirectory = null;
            UseDefaultLogDirectory = true;
            CustomParams = null;
            UseDefaultCustomParams = true;
        }

        #endregion Methods
    }
}
