namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    using System;

    /// <summary>
    /// Represente abstract cache
    /// </summary>
    internal abstract class AbstractCache
    {
        #region Properties

        /// <summary>
        /// Gets or sets the cache type
        /// </summary>
        public CacheType Type
        {
            // Set only by the constructor; CacheManager finds caches by this value, so it must
            // stay fixed for the life of the instance.
            get;
            private set;
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractCache"/> class.
        /// </summary>
        protected AbstractCache(CacheType type)
        {
            this.Type = type;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Clear the cached data
        /// </summary>
        public void Clear()
        {
            // Public entry point; each subclass resets its own fields in DoClear.
            DoClear();
        }

        /// <summary>
        /// Clear the current cache
        /// </summary>
        protected abstract void DoClear();

        #endregion Methods
    }
}
