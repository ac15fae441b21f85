/*
 * Creates the objects that add an application's deployments and collections through an SCCM
 * collection proxy. The factory holds the proxy and collection configuration and passes them,
 * together with the per-application values, to each new CollectionSet. Calling Register then walks
 * the collection commands in order. For each one it either deploys to an existing collection or
 * creates a collection and deploys to it, reporting each step through OnNewState.
 */
using System.Collections.Generic;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    class CollectionSet : ICollectionSet
    {
        /// <summary>
        /// Raised only with ProcessState.Info before each deployment or creation; the
        /// null-conditional invoke means having no subscriber is fine.
        /// </summary>
        public event NewStateDelegate OnNewState;

        private string applicationId;
        private string applicationName;
        private string manufacturer;
        /// <summary>
        /// Only reaches CreateDeployment as !isInstall &amp;&amp; isSuperseding, so install
        /// commands always pass false there.
        /// </summary>
        private bool isSuperseding;
        private IEnumerable<CollectionCommand> collections;
        private ISccmCollectionProxy collectionProxy;
        private ICollectionConfigManager collectionConfig;

        public CollectionSet(string applicationId, string applicationName, string manufacturer, bool isSuperseding, IEnumerable<CollectionCommand> collections, ISccmCollectionProxy collectionProxy, ICollectionConfigManager collectionConfig)
        {
            this.applicationId = applicationId;
            this.applicationName = applicationName;
            this.manufacturer = manufacturer;
            this.isSuperseding = isSuperseding;
            this.collections = collections;
            this.collectionProxy = collectionProxy;
            this.collectionConfig = collectionConfig;
        }

        public void Register()
        {
            // Commands run in enumeration order with no catch. If the proxy throws, the loop stops
            // and the work already done for earlier commands stays in place.
            foreach (var collectionCommand in collections)
            {
                // Any action other than Install counts as not-install. For example, an Uninstall
                // command with isSuperseding true gives isInstall false and a final
                // CreateDeployment argument of true.
                bool isInstall = collectionCommand.Action == CollectionAction.Install;

                // Collection Deployment is added
                if (!collectionCommand.IsNew
                    && collectionCommand.ForceDeploy)
                {
                    OnNewState?.Invoke(ProcessState.Info, string.Format(LanguageManager.GetString(MLExpression.collectionDeploymentOnExistingCollection), collectionCommand.CollectionName));

                    // check if deployment already exists for this collection
                    if (collectionProxy.IsDeploymentExisting(applicationName, collectionCommand.CollectionName))
                    {
                        // An existing deployment is only reported, so running Register again does
                        // not add a second deployment to an existing collection.
                        OnNewState?.Invoke(ProcessState.Info, string.Format(LanguageManager.GetString(MLExpression.collectionDeploymentExistsAlready), applicationName, collectionCommand.CollectionName));
                    }
                    else
                    {
                        // Reached only for an existing collection with ForceDeploy set and no
                        // deployment yet for this application name.
                        collectionProxy.CreateDeployment(collectionCommand.CollectionName, applicationId, applicationName, collectionCommand.IsRequired, collectionCommand.NotifyUser, collectionCommand.WolEnabled, isInstall, !isInstall && isSuperseding);
                    }
                }

                // Collection is added
                if (collectionCommand.IsNew
                    && collectionCommand.CreateCollection)
                {
                    OnNewState?.Invoke(ProcessState.Info, string.Format(LanguageManager.GetString(MLExpression.collectionCreationOn), collectionCommand.CollectionName));
                    // The target folder depends on both the collection type and the required flag.
                    string path = collectionConfig.GetCollectionPath(collectionCommand.CollectionType, collectionCommand.IsRequired);
                    string prefix = manufacturer;
                    // The manufacturer is the prefix, the enum value is passed as an int, and the
                    // limiting collection comes from the user configuration for User collections
                    // and from the device configuration otherwise.
                    collectionProxy.CreateCollection(collectionCommand.CollectionName, path, prefix, (int)collectionCommand.CollectionType, collectionCommand.CollectionType == CollectionType.User ? collectionConfig.UserCollectionConfiguration.LimitingCollection : collectionConfig.DeviceCollectionConfiguration.LimitingCollection);

                    // The same message text is used as for deploying to an existing collection.
                    OnNewState?.Invoke(ProcessState.Info, string.Format(LanguageManager.GetString(MLExpression.collectionDeploymentOnExistingCollection), collectionCommand.CollectionName));
                    // There is no existence check here because the collection was created just
                    // above. A command that is new without CreateCollection, or existing without
                    // ForceDeploy, gets nothing at all.
                    collectionProxy.CreateDeployment(collectionCommand.CollectionName, applicationId, applicationName, collectionCommand.IsRequired, collectionCommand.NotifyUser, collectionCommand.WolEnabled, isInstall, !isInstall && isSuperseding);
                }
            }
        }
    }

    class CollectionSetFactory : ICollectionSetFactory
    {
        private ISccmCollectionProxy collectionProxy;
        private ICollectionConfigManager collectionConfig;

        public CollectionSetFactory(ISccmCollectionProxy collectionProxy, ICollectionConfigManager collectionConfig)
        {
            this.collectionProxy = collectionProxy;
            this.collectionConfig = collectionConfig;
        }

        /// <summary>
        /// isSupersedenceExisting becomes the set's isSuperseding flag.
        /// </summary>
        public ICollectionSet GetCollectionSet(string applicationId, string applicationName, string manufacturer, bool isSupersedenceExisting, IEnumerable<CollectionCommand> collections)
        {
            return new CollectionSet(applicationId, applicationName, manufacturer, isSupersedenceExisting, collections, collectionProxy, collectionConfig);
        }
    }
}
