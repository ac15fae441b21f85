/*
 * Registers an application from command-line arguments without the wizard pages. It fills the step
 * caches the wizard would fill (site, application, deployment types, collections, supersedence)
 * and then runs RegisterApplicationProcess with the same cache manager and proxy. The steps must
 * run in this order: the site lookup comes first because the application and collection steps read
 * its SccmSite, and deployment configs need the application path and product info. Failures
 * surface as exceptions. ConsoleRegistrationException uses exit code 3 for an existing collection
 * and 4 for a deployment config warning, and progress messages go to the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using log4net;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    public class ConsoleRegistrationManager
    {

        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IConfigManager configManager;
        private IProductVariableResolver productVariableResolver;

        private string path;
        private string site;
        /// <summary>
        /// The collection code from the arguments; GetCollection maps it to a collection type and a
        /// required flag.
        /// </summary>
        private string collection;

        public ConsoleRegistrationManager(Arguments arguments, IConfigManager configManager, IProductVariableResolver productVariableResolver)
        {
            this.configManager = configManager;
            this.productVariableResolver = productVariableResolver;

            this.site = arguments.SccmSiteName;
            this.path = arguments.ApplicationPath;
            this.collection = arguments.CollectionCommand;
        }

        public void RegisterApplication()
        {
            // These instances are created per call and handed on to the collection set factory and
            // to RegisterApplicationProcess below.
            ICacheManager cacheManager = new CacheManager();
            SccmProxy sccmProxy = new SccmProxy();

            // get cache
            CacheSccmSite cacheSccmSite = (cacheManager.GetCache(CacheType.StepSccmSite) as CacheSccmSite);
            CacheApplication cacheApplication = (cacheManager.GetCache(CacheType.StepApplication) as CacheApplication);
            CacheDeploymentType cacheDeploymentType = (cacheManager.GetCache(CacheType.StepDeploymentType) as CacheDeploymentType);
            CacheCollection cacheCollection = (cacheManager.GetCache(CacheType.StepCollection) as CacheCollection);
            CacheSupersedence cacheSupersedence = (cacheManager.GetCache(CacheType.StepSupersedence) as CacheSupersedence);


            // The site must be resolved first, since GetApplication and GetCollection both read
            // cacheSccmSite.SccmSite.
            GetSccmSite(cacheSccmSite);
            GetApplication(cacheApplication, cacheSccmSite.SccmSite);
            GetDeploymentType(cacheDeploymentType, cacheApplication);

            // Any config carrying a non-empty Warning stops registration before any SCCM
            // connection, using exit code 4 and the first warning's text.
            var failedDeploymentConfigs = cacheDeploymentType.DeploymentConfigs.Where(x => !string.IsNullOrEmpty(x.Warning));

            if (failedDeploymentConfigs.Count() > 0)
            {
                throw new ConsoleRegistrationException(4, failedDeploymentConfigs.First().Warning);
            }

            // An unrecognised code leaves cacheCollection.Collections untouched.
            GetCollection(cacheCollection, cacheSccmSite, cacheApplication, sccmProxy, this.collection);
            // An empty list means a console registration never records anything to supersede.
            cacheSupersedence.Supersedes = new List<Supersede>();

            ICollectionSetFactory collectionSetFactory = new CollectionSetFactory(sccmProxy, configManager);

            RegisterApplicationProcess registerApplicationProcess = new RegisterApplicationProcess(configManager, cacheManager, sccmProxy, collectionSetFactory);
            registerApplicationProcess.OnNewState += OnNewState;
            registerApplicationProcess.Start(true);
        }

        /// <summary>
        /// Every state, whatever its kind, is logged at Info level.
        /// </summary>
        private void OnNewState(ProcessState state, string message)
        {
            Log.Info(message);
        }

        private void GetSccmSite(CacheSccmSite cache)
        {
            // The display name is matched case-insensitively using the current culture, and the
            // first match wins.
            cache.SccmSite = configManager.SccmSites.Where(s => s.DisplayName.Equals(this.site, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
            if (cache.SccmSite == null)
            {
                Log.WarnFormat("Site '{0}' is not available in the configuration file.", this.site);
                // Thrown as a plain Exception, so no exit code is attached.
                throw new Exception(string.Format("Site '{0}' is not available in the configuration file.", this.site));
            }
        }

        private void GetApplication(CacheApplication cache, SccmSiteInfo sccmSite)
        {
            try
            {
                // The folder name is parsed on '_' together with the folder's UTC creation time.
                // Any failure here, including one from the resolver, is rewrapped as "Could not
                // find path" with the original as the inner exception.
                DirectoryInfo dirInfo = new DirectoryInfo(this.path);
                ProductInfo productInfo = ProductInfo.Parse(dirInfo.Name, '_', dirInfo.CreationTimeUtc);
                productInfo.LocalizedDescription = productVariableResolver.GetLocalizedDescriptionName(productInfo, sccmSite);

                cache.PathApplication = this.path;
                cache.ProductInfo = productInfo;
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
                throw new Exception(string.Format("Could not find path '{0}'.", this.path), ex);
            }
        }

        private void GetDeploymentType(CacheDeploymentType cacheDeploymentType, CacheApplication cacheApplication)
        {
            // ToList materialises the configs once, so the requirement changes below apply to the
            // very objects stored in the cache.
            cacheDeploymentType.DeploymentConfigs = DeploymentConfigReader.Read(cacheApplication.PathApplication, this.configManager, cacheApplication.ProductInfo).ToList();

            foreach (var depConfig in cacheDeploymentType.DeploymentConfigs)
            {
                // Every config gets the same CustomRequirements object from the configuration.
                depConfig.Requirements.CustomRequirements = configManager.CustomRequirements;
            }
        }

        private void GetCollection(CacheCollection cacheCollection, CacheSccmSite cacheSccmSite, CacheApplication cacheApplication, SccmProxy sccmProxy, string collectionCode)
        {
            CollectionType type;
            bool isRequired;

            // USWR maps to User required, USWA to User available, DSWR to Device required and DSWA
            // to Device available.
            switch (collectionCode)
            {
                case "USWR":
                    type = CollectionType.User;
                    isRequired = true;
                    break;
                case "USWA":
                    type = CollectionType.User;
                    isRequired = false;
                    break;
                case "DSWR":
                    type = CollectionType.Device;
                    isRequired = true;
                    break;
                case "DSWA":
                    type = CollectionType.Device;
                    isRequired = false;
                    break;
                default:
                    return;
            }

            var collections = new List<CollectionCommand>();
            // Builds one command per collection template of the chosen site.
            foreach (var collectionTemplate in cacheSccmSite.SccmSite.CollectionTemplates)
            {
                // Uninstall templates are always required; for install templates the flag follows
                // the code, so DSWA gives isRequiredDeployment false for those.
                bool isRequiredDeployment = collectionTemplate.Action == CollectionAction.Uninstall || isRequired;
                string collectionName = productVariableResolver.GetCollectionName(cacheApplication.ProductInfo, type, isRequiredDeployment, collectionTemplate.Suffix);

                var collection = new CollectionCommand(type, isRequiredDeployment, collectionName, collectionTemplate.Action, collectionTemplate.NotifyUser, collectionTemplate.WolEnabled);

                // Connect runs once per template. If it returns false, the existence check is
                // skipped and IsNew keeps whatever the command already holds.
                if (sccmProxy.Connect(cacheSccmSite.SccmSite.HostName, cacheSccmSite.SccmSite.UserName, cacheSccmSite.SccmSite.Password))
                {
                    collection.IsNew = !sccmProxy.IsCollectionExisting(collection.CollectionName);

                    if (!collection.IsNew)
                    {
                        // Any existing collection aborts with exit code 3 before
                        // cacheCollection.Collections is assigned, so the console path never
                        // deploys to existing collections.
                        throw new ConsoleRegistrationException(3, string.Format(LanguageManager.GetString(MLExpression.cmdCollectionAlreadyExists), collection.CollectionName));
                    }
                }

                // Both flags are set so that CollectionSet.Register takes its create-then-deploy
                // branch for new collections.
                collection.ForceDeploy = true;
                collection.CreateCollection = true;
                collections.Add(collection);
            }

            cacheCollection.Collections = collections;
        }
    }
}
