namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    using Common;
    using System.Collections.Generic;

    /// <summary>
    /// Cache containg collections
    /// </summary>
    internal class CacheCollection : AbstractCache
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheCollection"/> class.
        /// </summary>
        public CacheCollection(CacheType type)
            : base(type)
        {
            // Starts with an empty list and both flags true. DoClear restores the same flags but
            // sets Collections to null.
            this.Collections = new List<CollectionCommand>();
            this.SoftwareRequired = true;
            this.UserTargeted = true;
            this.Modified = false;
        }

        #endregion Constructors

        #region Accessors

        /// <summary>
        /// Gets or sets collection
        /// </summary>
        public IEnumerable<CollectionCommand> Collections { get; set; }

        /// <summary>
        /// Gets or sets the value telling if software required at first run
        /// </summary>
        public bool SoftwareRequired { get; set; }

        /// <summary>
        /// Gets or sets the value telling software target is user or device
        /// </summary>
        public bool UserTargeted { get; set; }

        /// <summary>
        /// Gets or sets the value telling if cached collection is modified
        /// </summary>
        public bool Modified { get; set; }

        #endregion Accessors

        #region Methods

        /// <summary>
        /// Clear cached collections
        /// </summary>
        protected override void DoClear()
        {
            // After Clear, Collections is null rather than empty, so readers must check for null
            // as well as for an empty sequence.
            this.Collections = null;
            this.SoftwareRequired = true;
            this.UserTargeted = true;
            this.Modified = false;
        }

        #endregion Methods
    }
}
