namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Cache holding the registration status
    /// </summary>
    internal class CacheRegister : AbstractCache
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheRegister"/> class.
        /// </summary>
        public CacheRegister(CacheType type)
            : base(type)
        {
        }

        #endregion Constructors

        #region Accessors

        /// <summary>
        /// Gets or sets the status of the last registration
        /// </summary>
        public string Status { get; set; }

        #endregion Accessors

        #region Methods

        /// <summary>
        /// Clear cached status
        /// </summary>
        protected override void DoClear()
        {
            Status = null;
        }

        #endregion Methods
    }
}
