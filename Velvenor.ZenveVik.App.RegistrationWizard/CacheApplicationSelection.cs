namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    using Common;
    using System.Collections.Generic;

    /// <summary>
    /// Cache containing applications selected
    /// </summary>
    internal class CacheApplicationSelection : AbstractCache
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheApplicationSelection"/> class.
        /// </summary>
        public CacheApplicationSelection(CacheType type)
            : base(type)
        {
        }

        #endregion Constructors

        #region Accessors

        /// <summary>
        /// Gets or sets the application selected
        /// </summary>
        public ProductInfo SelectedApplication { get; set; }

        /// <summary>
        /// Gets the application available
        /// </summary>
        public ICollection<ProductInfo> AvailableApplications { get; set; }

        #endregion Accessors

        #region Methods

        /// <summary>
        /// Clear cached application
        /// </summary>
        protected override void DoClear()
        {
            // Both start null and return to null after Clear, so readers must handle a null
            // AvailableApplications, not just an empty one. The selection is not tied to the
            // available list.
            this.AvailableApplications = null;
            this.SelectedApplication = null;
        }

        #endregion Methods
    }
}
