namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Holding all the argument information
    /// </summary>
    public class Arguments
    {
        #region Properties

        /// <summary>
        /// Gets or sets the SCCM site name
        /// </summary>
        public string SccmSiteName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the product installation path
        /// </summary>
        public string ApplicationPath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the path of collection command file
        /// </summary>
        public string CollectionCommand
        {
            get;
            set;
        }

        #endregion Properties

        /// <summary>
        /// Gets a value indicating if is in Gui mode
        /// </summary>
        /// Not a valid combination if SccmSiteName is provided but ApplicationPath is not and vice versa
        public bool IsInGuiMode
        {
            get
            {
                // GUI mode unless both values are non-empty; a site name with an empty path still
                // gives true. CollectionCommand plays no part in this test.
                return string.IsNullOrEmpty(SccmSiteName) || string.IsNullOrEmpty(ApplicationPath);
            }
        }
    }
}
