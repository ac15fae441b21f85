/*
 * Runs the final registration of an application package. It reads the values that earlier wizard
 * steps stored in the cache manager, copies the package content to the deployment directory and
 * registers the application and its deployment types through SccmProxy. It then assigns the
 * application to distribution point groups and sets up its collections. Site-configured custom
 * commands run after the copy and after the registration, with product data passed to them as
 * environment variables. Progress goes out through RaiseNewStateEvent, including events forwarded
 * from the command executor and the collection set. Failures in the copy and registration steps
 * are wrapped in ZenveVikAppException, whose type Execute maps to a localized status in the
 * register cache.
 */
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.ProcessExecution;
using Velvenor.ZenveVik.App.Sccm;
using log4net;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// The cache fields stay null until Execute fills them, so the private helpers depend on being
    /// called from Execute.
    /// </summary>
    class RegisterApplicationProcess : AbstractAppProcess
    {
        /// <summary>
        /// Logger named after this class, taken from the declaring type of the current method.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Per-step caches read in Execute; each is cast with 'as', so a cache object of another
        /// type leaves its field null.
        /// </summary>
        private CacheSccmSite cacheSccmSite;
        private CacheApplication cacheApplication;
        private CacheDeploymentType cacheDeploymentType;
        private CacheCollection cacheCollection;
        private CacheSupersedence cacheSupersedence;
        /// <summary>
        /// Register-step cache; Execute writes the final localized status text into its Status
        /// property.
        /// </summary>
        private CacheRegister cache;

        private IConfigManager configManager;
        private ICacheManager cacheManager;
        private ICollectionSetFactory collectionSetFactory;

        private SccmProxy sccmProxy;

        /// <summary>
        /// Only stores the dependencies; nothing is read from the caches until Execute runs.
        /// </summary>
        public RegisterApplicationProcess(IConfigManager configManager, ICacheManager cacheManager,
            SccmProxy sccmProxy, ICollectionSetFactory collectionSetFactory)
        {
            this.configManager = configManager;
            this.cacheManager = cacheManager;
            this.sccmProxy = sccmProxy;
            this.collectionSetFactory = collectionSetFactory;
        }

        protected override void Execute()
        {
            Log.Info("Start Registration Process");
            // The language is set before any LanguageManager.GetString call, so every event and
            // status text below uses the configured GUI language.
            LanguageManager.SetLanguage(configManager.GuiLanguage);

            // get Cache
            cacheSccmSite = cacheManager.GetCache(CacheType.StepSccmSite) as CacheSccmSite;
            cacheApplication = cacheManager.GetCache(CacheType.StepApplication) as CacheApplication;
            cacheDeploymentType = cacheManager.GetCache(CacheType.StepDeploymentType) as CacheDeploymentType;
            cacheCollection = cacheManager.GetCache(CacheType.StepCollection) as CacheCollection;
            cacheSupersedence = cacheManager.GetCache(CacheType.StepSupersedence) as CacheSupersedence;
            cache = cacheManager.GetCache(CacheType.StepRegister) as CacheRegister;

            // create ApplicationDir and DestinationDir
            string subDirName = cacheApplication.ProductInfo.Join('_');
            // The destination is the deployment directory, then the manufacturer, then the product
            // info joined with underscores; e.g. directory D, manufacturer M and joined info P
            // give D\M\P.
            string destinationDir = Path.Combine(
                Path.Combine(cacheSccmSite.SccmSite.DeploymentDirectory, cacheApplication.ProductInfo.Manufacturer),
                subDirName);

            // The same variables go to both custom commands, so each command can use the
            // manufacturer, product name, versions, source path and computed destination path.
            IAppEnvironment environment = new AppEnvironment();
            environment.SetEnvironmentVariable(AppEnvVarName.Manufacturer,
                cacheApplication.ProductInfo.Manufacturer);
            environment.SetEnvironmentVariable(AppEnvVarName.ProductName,
                cacheApplication.ProductInfo.ProductName);
            environment.SetEnvironmentVariable(AppEnvVarName.Version,
                cacheApplication.ProductInfo.ProductVersion);
            environment.SetEnvironmentVariable(AppEnvVarName.PackageVersion,
                cacheApplication.ProductInfo.PackageVersion);
            environment.SetEnvironmentVariable(AppEnvVarName.SourcePath,
                cacheApplication.PathApplication);
            environment.SetEnvironmentVariable(AppEnvVarName.DestinationPath,
                destinationDir);

            CommandExecutor commandExecutor = new CommandExecutor();
            // Forwarding the executor's state events lets command progress appear among this
            // process's own events.
            commandExecutor.OnNewState += RaiseNewStateEvent;

            try
            {
                // Order matters: the after-copy command runs only if DoCopy returns, and
                // registration starts only after that command; an exception at any point skips
                // every later step.
                DoCopy();
                commandExecutor.ExecuteCustomCommand(cacheSccmSite.SccmSite.CommandAfterCopy,
                    environment);

                DoRegisterApp();
                commandExecutor.ExecuteCustomCommand(cacheSccmSite.SccmSite.CommandAfterRegistration,
                    environment);

                // Success is reported only when the copy, both commands and the registration have
                // all completed without throwing.
                RaiseNewStateEvent(ProcessState.FinishedSuccessfully,
                    LanguageManager.GetString(MLExpression.RegistrationWasSuccessful));
                cache.Status = LanguageManager.GetString(MLExpression.RegistrationWasSuccessful);
            }
            catch (ZenveVikAppException e)
            {
                // Only the three listed exception types set a status; any other ZenveVikAppException
                // type leaves cache.Status unchanged, and exceptions of other classes pass out of
                // Execute.
                switch (e.Type)
                {
                    // Copy and configuration-file failures put e.Message into the localized text,
                    // while a registration failure uses the fixed text alone.
                    case ZenveVikAppExceptionType.CopyFailed:

                        RaiseNewStateEvent(ProcessState.FinishedWithErrors,
                            string.Format(LanguageManager.GetString(MLExpression.RegistrationFailedCopyPp), e.Message));
                        cache.Status = string.Format(LanguageManager.GetString(MLExpression.RegistrationFailedCopyPp), e.Message);
                        break;
                    case ZenveVikAppExceptionType.RegisterAppFailed:
                        RaiseNewStateEvent(ProcessState.FinishedWithErrors,
                            LanguageManager.GetString(MLExpression.RegistrationFailedRegisterApp));
                        cache.Status = LanguageManager.GetString(MLExpression.RegistrationFailedRegisterApp);
                        break;
                    case ZenveVikAppExceptionType.ConfigurationFileReadingFailed:
                        string status = string.Format(LanguageManager.GetString(MLExpression.RegistrationFailedConfigurationFileParsing),
                            e.Message);
                        RaiseNewStateEvent(ProcessState.FinishedWithErrors,
                            status);
                        cache.Status = status;
                        break;
                }
            }
        }

        /// <summary>
        /// Converts common custom requirements to the Sccm form, keeping only those whose options
        /// have a selection; e.g. three requirements, one without a selection, yield two entries.
        /// The selected option's Value becomes the requirement value, and hive, key, value name and
        /// the 64-bit flag are copied across.
        /// </summary>
        static IEnumerable<Sccm.CustomRequirement> GetSccmCustomRequirements(
            IEnumerable<Common.CustomRequirement> commonReqs)
        {
            List<Sccm.CustomRequirement> result = new List<Sccm.CustomRequirement>();
            foreach (var req in commonReqs)
            {
                var selectedOption = req.Options.SelectedOption;

                if (selectedOption != null)
                {
                    result.Add(new Sccm.CustomRequirement()
                    {
                        Name = req.Name,
                        RegistryHive = req.RegistryEntry.Hive,
                        RegistryKey = req.RegistryEntry.Key,
                        RegistryValueName = req.RegistryEntry.ValueName,
                        Value = req.Options.SelectedOption.Value,
                        Is64Bit = req.Is64Bit
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Only a Registry type takes key, value name, kind and value from the input. DWord maps to
        /// Dword and every other value kind, e.g. QWord or MultiString, maps to String.
        /// </summary>
        private static Sccm.AbstractDetectionMethod CreateDetectionMethod(Common.AbstractDetectionMethod detectionMethod)
        {
            string key = string.Empty;
            string valueName = string.Empty;
            RegistryValueType type = RegistryValueType.String;
            string value = string.Empty;

            if (detectionMethod.Type == DetectionMethodType.Registry)
            {
                // The 'as' cast expects a Registry type to come with a RegistryDetectionMethod
                // instance.
                Common.RegistryDetectionMethod regDetection = detectionMethod as Common.RegistryDetectionMethod;

                key = regDetection.Key;
                valueName = regDetection.ValueName;
                switch (regDetection.ValueKind)
                {
                    case RegistryValueKind.DWord:
                        type = RegistryValueType.Dword;
                        break;
                    case RegistryValueKind.String:
                        type = RegistryValueType.String;
                        break;
                    default:
                        type = RegistryValueType.String;
                        break;
                }
                value = regDetection.Value;
            }

            return new Sccm.RegistryDetectionMethod(key, valueName, type, value);
        }

        /// <summary>
        /// Builds one SccmExitCode per return code, passing the code type as its integer value; the
        /// HashSet drops entries that SccmExitCode's equality treats as equal.
        /// </summary>
        private static HashSet<SccmExitCode> CreateExitCodes(IEnumerable<ReturnCode> returnCodes)
        {
            HashSet<SccmExitCode> result = new HashSet<SccmExitCode>();
            foreach (var returnCode in returnCodes)
            {
                SccmExitCode exitCode = new SccmExitCode(returnCode.Value,
                    (int) returnCode.CodeType, returnCode.Name, returnCode.Description);
                result.Add(exitCode);
            }

            return result;
        }

        /// <summary>
        /// Copies from the application source path to the deployment directory, passing product
        /// info and all deployment configs to ApplicationStructureHelper.Copy. Any exception is
        /// logged and rethrown as a CopyFailed ZenveVikAppException carrying the source path and
        /// the original exception, which Execute turns into a copy-failure status.
        /// </summary>
        private void DoCopy()
        {
            try
            {
                RaiseNewStateEvent(ProcessState.Running, LanguageManager.GetString(MLExpression.CopyingContent));
                string inputApplicationDir = cacheApplication.PathApplication;
                string destinationDir = cacheSccmSite.SccmSite.DeploymentDirectory;
                ProductInfo productInfo = cacheApplication.ProductInfo;
                DeploymentTypeInfo[] deploymentTypes = cacheDeploymentType.DeploymentConfigs.ToArray();
                ApplicationStructureHelper.Copy(inputApplicationDir, destinationDir, productInfo,
                    deploymentTypes);
            }
            catch (Exception e)
            {
                Log.Error("Copy application failed: " + e.Message, e);
                throw new ZenveVikAppException(ZenveVikAppExceptionType.CopyFailed, cacheApplication.PathApplication, e);
            }
        }

        /// <summary>
        /// Connects to the site host with the stored credentials and builds the application data
        /// with one deployment entry per deployment config. It then adds the application with its
        /// icon, assigns distribution point groups and registers collections. Every exception,
        /// including one from the collection set, becomes a RegisterAppFailed ZenveVikAppException
        /// with an empty message.
        /// </summary>
        private void DoRegisterApp()
        {
            try
            {
                RaiseNewStateEvent(ProcessState.Running, string.Format(LanguageManager.GetString(MLExpression.RegisteringPkgToSccmOn),
                    cacheSccmSite.SccmSite.HostName));
                sccmProxy.Connect(cacheSccmSite.SccmSite.HostName, cacheSccmSite.SccmSite.UserName,
                    cacheSccmSite.SccmSite.Password);
                RaiseNewStateEvent(ProcessState.Running,
                    LanguageManager.GetString(MLExpression.RegisteringPkgCreateAppInfo));

                ProductInfo productInfo = cacheApplication.ProductInfo;

                // Maps each selected superseded app model name to its Uninstall flag;
                // Dictionary.Add throws on a repeated name, which ends registration as
                // RegisterAppFailed.
                IDictionary<string,bool> supersededAppModelNames = new Dictionary<string, bool>();
                foreach (var supersede in cacheSupersedence.Supersedes.Where(s => s.Supersed))
                {
                    supersededAppModelNames.Add(supersede.AppModelName, supersede.Uninstall);
                }

                ApplicationData applicationData = new ApplicationData(productInfo.DisplayName, productInfo.Manufacturer,
                    productInfo.ProductVersion, productInfo.DisplayName, productInfo.LocalizedDescription, "de-CH",
                    true, supersededAppModelNames);


                List<AbstractDeploymentData> deploymentData = new List<AbstractDeploymentData>();

                // Each deployment config yields exactly one deployment data entry, in the cache's
                // order.
                foreach (var deploymentType in cacheDeploymentType.DeploymentConfigs)
                {
                    // Any type other than Msi or Script is taken to be an
                    // AppVDeploymentConfig.
                    if (deploymentType.Type == DeploymentConfigType.Msi ||
                        deploymentType.Type == DeploymentConfigType.Script)
                    {
                        ScriptDeploymentConfig config = deploymentType as ScriptDeploymentConfig;

                        // The source path extends the destination built in Execute with the config
                        // joined by underscores: D, M, joined product P and joined config C give
                        // D\M\P\C, and the files found there become the deployment content.
                        string sourcePath = Path.Combine(Path.Combine(Path.Combine(
                                cacheSccmSite.SccmSite.DeploymentDirectory,
                                productInfo.Manufacturer), productInfo.Join('_')),
                            config.Join('_'));

                        Sccm.AbstractDetectionMethod detectionMethod = CreateDetectionMethod(config.DetectionMethod);
                        HashSet<SccmExitCode> exitCodes = CreateExitCodes(config.ReturnCodes);

                        // Architecture and primary device condition enums are passed as their
                        // integer values.
                        ScriptDeploymentData data = new ScriptDeploymentData(productInfo.DisplayName, config.DisplayName,
                            (int) config.Requirements.Architecture, (int) config.Requirements.PrimaryDeviceCondition,
                            config.Requirements.Iso639LanguageCodes, GetSccmCustomRequirements(config.Requirements.CustomRequirements),
                            config.PersistContentInClientCache, sourcePath, ApplicationStructureHelper.GetFilesInFolder(sourcePath), 
                            config.InstallationProgram, config.UninstallProgram, config.RunProgramAs32BitProcess, exitCodes,
                                detectionMethod);

                        deploymentData.Add(data);
                    }
                    else
                    {
                        // An AppV entry carries the AppV file and the fast-network option as an
                        // integer in place of a source folder, program lines, exit codes and
                        // detection method.
                        AppVDeploymentConfig config = deploymentType as AppVDeploymentConfig;

                        AppVDeploymentData data = new AppVDeploymentData(productInfo.DisplayName, config.DisplayName,
                            (int)config.Requirements.Architecture,
                            (int)config.Requirements.PrimaryDeviceCondition,
                            config.Requirements.Iso639LanguageCodes,
                            GetSccmCustomRequirements(config.Requirements.CustomRequirements),
                            config.PersistContentInClientCache,
                            config.AppVFile, (int) config.DeploymentOptionFastNetwork);

                        deploymentData.Add(data);
                    }
                }

                // The icon is optional; GetIconIfExists returns null on any problem and the
                // application is then added without one.
                Image icon = GetIconIfExists(productInfo);

                // AddApplication returns the identifier that both distribution and collection
                // registration use.
                string applicationId = sccmProxy.AddApplication(applicationData, icon, deploymentData.ToArray());
                // Releases the image and the file it was loaded from.
                icon?.Dispose();
                RaiseNewStateEvent(ProcessState.Running, LanguageManager.GetString(MLExpression.RegisteringPkgDistributingPp));
                sccmProxy.AssignDistributionPointGroups(applicationId, cacheSccmSite.SccmSite.DistributionPointGroups);

                HandleCollections(applicationId, applicationData);
            }
            catch (Exception e)
            {
                Log.Error("Register application failed", e);
                throw new ZenveVikAppException(ZenveVikAppExceptionType.RegisterAppFailed, string.Empty, e);
            }
        }

        /// <summary>
        /// Gets a collection set for this application from the factory, telling it whether any
        /// application is superseded, forwards its state events and registers it. Its exceptions
        /// propagate to DoRegisterApp's catch.
        /// </summary>
        private void HandleCollections(string applicationId, ApplicationData applicationData)
        {          
            ICollectionSet collectionSet = collectionSetFactory
                .GetCollectionSet(applicationId, applicationData.Name, applicationData.Manufacturer,
                    applicationData.SupersededAppModelNames.Count() > 0, cacheCollection.Collections);
            collectionSet.OnNewState += RaiseNewStateEvent;
            collectionSet.Register();
        }

        /// <summary>
        /// Shell call returning an icon handle for the file at the given path; the handle is
        /// released with DestroyIcon.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ExtractAssociatedIcon")]
        static extern IntPtr ExtractAssociatedIcon(IntPtr hInst, StringBuilder lpIconPath,
            out ushort lpiIcon);

        [DllImport("user32.dll")]
        static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Looks in the Source folder under DevelopmentDirectory\Manufacturer\joined product info,
        /// not in the deployment directory. An .ico file wins over raster images. A missing folder
        /// or no match gives null, and any exception is logged and also gives null.
        /// </summary>
        private Image GetIconIfExists(ProductInfo productInfo)
        {
            Image image = null;
            try
            {
                string productDevelopmentPath = Path.Combine(
                    Path.Combine(cacheSccmSite.SccmSite.DevelopmentDirectory, productInfo.Manufacturer),
                    productInfo.Join('_'));

                string productSourcePath = Path.Combine(productDevelopmentPath, "Source");

                if (Directory.Exists(productSourcePath))
                {
                    image = GetIcoIfExists(productSourcePath);

                    if (image == null)
                        image = GetBitmapIfExists(productSourcePath);
                }
            }
            catch (Exception e)
            {
                Log.Error("Error while reading icon for application.", e);
            }

            return image;
        }


        /// <summary>
        /// Takes the first .ico name Directory.GetFiles returns and converts its shell icon to a
        /// bitmap; any other .ico files are ignored.
        /// </summary>
        private Image GetIcoIfExists(string sourcePath)
        {
            Image image = null;

            Log.Debug("Search for images with extension '.ico'");
            var images = Directory.GetFiles(sourcePath, "*.ico");
            if (images.Length > 0)
            {
                Log.Debug("One or multiple images were found.");
                IntPtr hIcon = ExtractAssociatedIcon(IntPtr.Zero, new StringBuilder(images.First()), out ushort _);
                image = System.Drawing.Icon.FromHandle(hIcon).ToBitmap();
                // The bitmap is a copy, so the handle the shell gave is released.
                DestroyIcon(hIcon);
            }

            return image;
        }

        /// <summary>
        /// Tries the extensions in the listed order and loads the first file of the first extension
        /// that has any, so a png beats a jpg in the same folder.
        /// </summary>
        private Image GetBitmapIfExists(string sourcePath)
        {
            Image image = null;

            string[] extensions = { "png", "jpg", "jpeg", "gif", "bmp", "tiff" };
            foreach (var extension in extensions)
            {
                Log.Debug("Search for images with extension '." + extension + "'");
                var images = Directory.GetFiles(sourcePath,
                    "*." + extension);

                if (images.Length > 0)
                {
                    Log.Debug("One or multiple images were found.");
                    image = Image.FromFile(images.First());
                    break;
                }
            }

            return image;
        }
    }
}
