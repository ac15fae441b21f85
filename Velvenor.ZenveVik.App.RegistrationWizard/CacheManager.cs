using System;
using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Our simple cache manager
    /// </summary>
    internal class CacheManager : ICacheManager
    {
        #region Fields

        /// <summary>
        /// Holds at most one cache per CacheType. Each one is created on first request and kept for
        /// the manager's lifetime.
        /// </summary>
        private List<AbstractCache> caches;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheManager"/> class.
        /// </summary>
        public CacheManager()
        {
            caches = new List<AbstractCache>();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Gets the specified cache type, create it if it does not exist
        /// </summary>
        /// <param name="type">Type of cache</param>
        /// <returns>Returns a not null object of type AbstractCache</returns>
        public AbstractCache GetCache(CacheType type)
        {
            // The lock makes find-and-add one step, so two threads asking for the same type at
            // once get the same instance rather than two.
            lock (caches)
            {
                // Search if cache exists
                AbstractCache cache = caches.Find(x => x.Type == type);
                // Clear on a cache does not remove it from this list, so the same object is
                // returned after Clear.
                if (cache == null)
                {
                    // otherwise create a new one
                    cache = CreateCache(type);
                    caches.Add(cache);
                }

                return cache;
            }
        }

        /// <summary>
        /// Create a new cache
        /// </summary>
        /// <param name="type">Type of cache to create</param>
        /// <returns>The instance of the new cache</returns>
        static AbstractCache CreateCache(CacheType type)
        {
            // Each CacheType needs a case here. When the default throws, the list stays unchanged
            // because Add runs only after creation succeeds.
            switch (type)
            {
                case CacheType.StepApplication:
                    return new CacheApplication(type);

                case CacheType.StepSccmSite:
                    return new CacheSccmSite(type);

                case CacheType.StepDeploymentType:
                    return new CacheDeploymentType(type);

                case CacheType.StepCollection:
                    return new CacheCollection(type);

                case CacheType.StepSupersedence:
                    return new CacheSupersedence(type);

                case CacheType.StepRegister:
                    return new CacheRegister(type);

                case CacheType.StepApplicationSelection:
                    return new CacheApplicationSelection(type);

                case CacheType.LauncherRegistration:
                    return new CacheLauncherRegistration(type);

                case CacheType.StepPrepareLauncherConfig:
                    return new CachePrepareLauncherConfig(type);

                default:
                    throw new ArgumentException("Invalid CacheType");
            }
        }

        #endregion Methods
    }
}
