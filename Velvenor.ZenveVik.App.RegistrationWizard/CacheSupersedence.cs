using Velvenor.ZenveVik.App.Common;
using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Cache supersedence selection
    /// </summary>
    internal class CacheSupersedence : AbstractCache
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheSupersedence"/> class.
        /// </summary>
        public CacheSupersedence(CacheType type)
            : base(type)
        {
        }

        #endregion Constructors

        #region Accessors

        /// <summary>
        /// Gets or sets the superseded application
        /// </summary>
        public IEnumerable<Supersede> Supersedes { get; set; }

        /// <summary>
        /// Gets or sets the applications with diffenrent deployment type
        /// </summary>
        public IEnumerable<Supersede> AppsWithDiffDT { get; set; }

        #endregion Accessors

        #region Methods

        /// <summary>
        /// Clear cached supersedence
        /// </summary>
        protected override void DoClear()
        {
            // Both are null before the first assignment and again after Clear, so readers must
            // check for null rather than expect an empty sequence.
            this.AppsWithDiffDT = null;
            this.Supersedes = null;
        }

        #endregion Methods
    }
}
