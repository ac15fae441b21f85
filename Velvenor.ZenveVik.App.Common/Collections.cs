/*
 * Holds the data types for collections, deployments and supersedence, plus the naming logic for
 * them. ProductVariableResolver builds names in two passes. It first expands the product
 * placeholders in a pattern through a fresh AppEnvironment. For collection names, it then passes
 * the result to string.Format, which puts the template's suffix in place of {0}. Which pattern is
 * used depends on the collection type and on whether the collection is required. The patterns come
 * from the IConfigManager given to the constructor.
 */
using System.Collections.Generic;
using Velvenor.ZenveVik.App.ProcessExecution;

namespace Velvenor.ZenveVik.App.Common
{
    public enum CollectionType
    {
        User = 0,
        Device,
    }

    public enum CollectionAction
    {
        Install = 0,
        Uninstall,
    }

    /// <summary>
    /// A collection the site is given for each registered application.
    /// </summary>
    public class CollectionTemplate
    {
        public CollectionAction Action { get; set; }
        /// <summary>
        /// ConfigManager sets this to an empty string when the attribute is absent, so {0} in a
        /// name pattern then expands to nothing.
        /// </summary>
        public string Suffix { get; set; }
        public bool NotifyUser { get; set; }
        public bool WolEnabled { get; set; }
    }

    /// <summary>
    /// The settings of the user or the device collections.
    /// </summary>
    public class CollectionConfiguration
    {
        public string LimitingCollection { get; set; }
        public string RequiredFolder { get; set; }
        public string AvailableFolder { get; set; }
        /// <summary>Product placeholders such as %ProductName%, and {0} for the template's suffix.</summary>
        public string RequiredNamePattern { get; set; }
        public string AvailableNamePattern { get; set; }
    }

    public interface ICollectionConfigManager
    {
        CollectionConfiguration UserCollectionConfiguration { get; }
        CollectionConfiguration DeviceCollectionConfiguration { get; }

        string GetCollectionPath(CollectionType collectionType, bool isRequired);
    }

    /// <summary>
    /// What CollectionSet does with one collection: IsNew and CreateCollection create it and
    /// deploy to it, !IsNew and ForceDeploy deploy to the existing one.
    /// </summary>
    public class CollectionCommand
    {
        /// <summary>
        /// IsNew starts true, while ForceDeploy and CreateCollection start false. The caller
        /// changes these after checking the site.
        /// </summary>
        public CollectionCommand(CollectionType collectionType, bool isRequired, string collectionName, CollectionAction action, bool notifyUser, bool wolEnabled)
        {
            CollectionType = collectionType;
            IsRequired = isRequired;
            CollectionName = collectionName;
            Action = action;
            NotifyUser = notifyUser;
            WolEnabled = wolEnabled;
            IsNew = true;
        }

        public CollectionType CollectionType { get; private set; }
        public bool IsRequired { get; private set; }
        public string CollectionName { get; private set; }
        public CollectionAction Action { get; private set; }
        public bool NotifyUser { get; private set; }
        public bool WolEnabled { get; private set; }
        /// <summary>
        /// The only settable state besides the two flags below; everything set in the constructor
        /// is fixed.
        /// </summary>
        public bool IsNew { get; set; }
        public bool ForceDeploy { get; set; }
        public bool CreateCollection { get; set; }
    }

    /// <summary>
    /// An application on the site that the new one may supersede; the grid binds Supersed and
    /// Uninstall.
    /// </summary>
    public class Supersede
    {
        public Supersede(string appModelName, string productName, IEnumerable<string> deploymentTypes)
        {
            AppModelName = appModelName;
            ProductName = productName;
            DeploymentTypes = deploymentTypes;
        }

        public string AppModelName { get; private set; }
        public string ProductName { get; private set; }
        public IEnumerable<string> DeploymentTypes { get; private set; }
        /// <summary>
        /// Bound to a grid column, so it is left settable.
        /// </summary>
        public bool Supersed { get; set; }
        public bool Uninstall { get; set; }
    }

    public interface ICollectionNameProvider
    {
        string GetCollectionName(ProductInfo productInfo, CollectionType collectionType, bool isRequired, string suffix);
    }

    public interface ILocalizedDescriptionProvider
    {
        string GetLocalizedDescriptionName(ProductInfo productInfo, SccmSiteInfo sccmSite);
    }

    /// <summary>
    /// Joins both providers so a single object can serve the collection names and the descriptions.
    /// </summary>
    public interface IProductVariableResolver : ICollectionNameProvider, ILocalizedDescriptionProvider
    {
    }

    /// <summary>
    /// Names from the patterns of the configuration, with the product's placeholders expanded.
    /// </summary>
    public class ProductVariableResolver : IProductVariableResolver
    {
        /// <summary>
        /// Read on every call rather than copied, so the current patterns are always used.
        /// </summary>
        private readonly IConfigManager configManager;

        public ProductVariableResolver(IConfigManager configManager)
        {
            this.configManager = configManager;
        }

        public string GetCollectionName(ProductInfo productInfo, CollectionType collectionType, bool isRequired, string suffix)
        {
            // Example with the test configuration: a device collection, required, suffix "
            // Uninstall", manufacturer Velvenor and product Tool. The pattern is "DSWR
            // %Manufacturer% %ProductName%{0}", which expands to "DSWR Velvenor Tool{0}" and is
            // then formatted to "DSWR Velvenor Tool Uninstall".
            var configuration = collectionType == CollectionType.User ? configManager.UserCollectionConfiguration : configManager.DeviceCollectionConfiguration;
            string pattern = isRequired ? configuration.RequiredNamePattern : configuration.AvailableNamePattern;
            // string.Format throws a FormatException if the expanded pattern holds braces that are
            // not a valid format item.
            return string.Format(Expand(pattern, productInfo), suffix);
        }

        public string GetLocalizedDescriptionName(ProductInfo productInfo, SccmSiteInfo sccmSite)
        {
            return Expand(sccmSite.LocalizedDescriptionPattern, productInfo);
        }

        private static string Expand(string pattern, ProductInfo productInfo)
        {
            // A new environment on each call keeps variables set for one product from carrying
            // over to the next.
            IAppEnvironment environment = new AppEnvironment();
            environment.SetEnvironmentVariable(AppEnvVarName.Manufacturer, productInfo.Manufacturer);
            environment.SetEnvironmentVariable(AppEnvVarName.ProductName, productInfo.ProductName);
            environment.SetEnvironmentVariable(AppEnvVarName.Version, productInfo.ProductVersion);
            environment.SetEnvironmentVariable(AppEnvVarName.PackageVersion, productInfo.PackageVersion);
            return environment.Expand(pattern);
        }
    }
}
