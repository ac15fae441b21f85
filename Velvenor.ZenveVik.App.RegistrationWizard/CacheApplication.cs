using Velvenor.ZenveVik.App.Common;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Cache containg application path
    /// </summary>
    internal class CacheApplication : AbstractCache
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheApplication"/> class.
        /// </summary>
        public CacheApplication(CacheType type)
            : base(type)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the path of selected application
        /// </summary>
        public string PathApplication { get; set; }

        /// <summary>
        /// Gets or sets the product information
        /// </summary>
        public ProductInfo ProductInfo { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Dispose cache values
        /// </summary>
        protected override void DoClear()
        {
            // A new instance has a null path and a cleared one an empty string, so readers should
            // treat both as no selection. ProductInfo goes back to null.
            this.PathApplication = string.Empty;
            this.ProductInfo = null;
        }

        #endregion Methods
    }
}
