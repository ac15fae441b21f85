/*
 * Adds the collections cached by the wizard to an application that is already registered in SCCM,
 * running on the worker thread that AbstractAppProcess.Start creates. Execute reads the
 * application-selection, SCCM-site and collection caches, looks the application up by display
 * name, registers a collection set for it, and then runs the site's post-collection command. Every
 * stage reports progress through RaiseNewStateEvent, and the two try blocks keep a lookup failure
 * apart from a registration failure.
 */
namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    using Common;
    using ProcessExecution;
    using Sccm;
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Add collections process
    /// </summary>
    internal class AddCollectionsProcess : AbstractAppProcess
    {
        #region Fields

        /// <summary>
        /// Logger named after this class; it records the exceptions that are also reported as Error
        /// states.
        /// </summary>
        static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        IConfigManager configManager;
        ICacheManager cacheManager;
        ICollectionSetFactory collectionSetFactory;
        SccmProxy sccmProxy;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddCollectionsProcess"/> class.
        /// </summary>
        public AddCollectionsProcess(IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy, ICollectionSetFactory collectionSetFactory)
        {
            this.configManager = configManager;
            this.cacheManager = cacheManager;
            this.sccmProxy = sccmProxy;
            this.collectionSetFactory = collectionSetFactory;
        }

        #endregion Constructors

        #region Methods
        /// <summary>
        /// Add the cached collections to the selected application
        /// </summary>
        protected override void Execute()
        {
            // Load configuration language
            LanguageManager.SetLanguage(configManager.GuiLanguage);

            // Get used cache
            var selectionCached = cacheManager.GetCache(CacheType.StepApplicationSelection) as CacheApplicationSelection;
            // The as-casts give null if the cache manager holds an object of another class under
            // that type; CacheManager creates the matching class for each of these three types.
            var collectionCached = cacheManager.GetCache(CacheType.StepCollection) as CacheCollection;
            var siteCached = cacheManager.GetCache(CacheType.StepSccmSite) as CacheSccmSite;

            ApplicationInfo registeredApp;
            var product = selectionCached.SelectedApplication;                      
            // The install directory is DeploymentDirectory\Manufacturer\<product fields joined
            // with '_'>, so a site folder D:\Deploy and manufacturer M give D:\Deploy\M\<joined
            // name>.
            var pathAppInstallDir = Path.Combine(Path.Combine(siteCached.SccmSite.DeploymentDirectory, product.Manufacturer), product.Join('_'));

            // These variables describe the product to the custom command run after the collections
            // are registered, and DestinationPath carries the directory computed above.
            var appEnvironment = new AppEnvironment();
            appEnvironment.SetEnvironmentVariable(AppEnvVarName.Manufacturer, product.Manufacturer);
            appEnvironment.SetEnvironmentVariable(AppEnvVarName.ProductName, product.ProductName);
            appEnvironment.SetEnvironmentVariable(AppEnvVarName.Version, product.ProductVersion);
            appEnvironment.SetEnvironmentVariable(AppEnvVarName.PackageVersion, product.PackageVersion);
            appEnvironment.SetEnvironmentVariable(AppEnvVarName.DestinationPath, pathAppInstallDir);
            var commandExecutor = new CommandExecutor();
            // Forwarding the executor's states lets the custom command report through this
            // process's own OnNewState event.
            commandExecutor.OnNewState += RaiseNewStateEvent;

            // A lookup failure returns at once, because the collection set below needs
            // registeredApp's model name and supersede flag.
            try
            {

                RaiseNewStateEvent(ProcessState.Executing, LanguageManager.GetString(MLExpression.IF_SCCMPROXY_GETAPPBYNAME));

                // Retrieve the current application in SCCM
                registeredApp = sccmProxy.GetApplicationByName(product.DisplayName);
            }
            catch (Exception e)
            {
                RaiseNewStateEvent(ProcessState.Error, LanguageManager.GetString(MLExpression.IF_ERROR_ON_ADD));
                Log.Error("Error on adding collections to existing application", e);
                return;
            }

            try
            {
                // The set is built from the SCCM-side model name and IsSuperseding, together with
                // the collections the user cached in the collection step.
                var collectionSet = collectionSetFactory.GetCollectionSet(registeredApp.ModelName, product.DisplayName, product.Manufacturer, registeredApp.IsSuperseding, collectionCached.Collections);
                collectionSet.OnNewState += RaiseNewStateEvent;

                // Launch the process
                collectionSet.Register();

                // This runs only after Register returns without throwing; an exception from either
                // call lands in the catch below and reports IF_ERROR_ON_ADDINGCOLLECTION instead
                // of Complete.
                commandExecutor.ExecuteCustomCommand(siteCached.SccmSite.CommandAfterAddingCollection, appEnvironment);

                RaiseNewStateEvent(ProcessState.Complete, LanguageManager.GetString(MLExpression.IF_COLLECTIONS_ADDED));
            }
            catch (Exception e)
            {
                RaiseNewStateEvent(ProcessState.Error, LanguageManager.GetString(MLExpression.IF_ERROR_ON_ADDINGCOLLECTION));
                Log.Error("Error on adding collections to existing application", e);
            }
        }
        #endregion Methods
    }
}
