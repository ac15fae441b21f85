namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    using Common;

    /// <summary>
    /// Cache containg sccm site selected
    /// </summary>
    internal class CacheSccmSite : AbstractCache
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheSccmSite"/> class.
        /// </summary>
        public CacheSccmSite(CacheType type)
            : base(type)
        {
            // Null means no site chosen; both construction and Clear lead to this state.
            this.SccmSite = null;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the sccm site selected
        /// </summary>
        public SccmSiteInfo SccmSite { get; set; }

        #endregion Properties

        /// <summary>
        /// Dispose cache values
        /// </summary>
        protected override void DoClear()
        {
            this.SccmSite = null;
        }
    }
}
