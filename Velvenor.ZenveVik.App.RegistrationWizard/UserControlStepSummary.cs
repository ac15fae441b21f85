/*
 * A wizard step that shows, as a tree, what is about to be registered or deployed in SCCM, in one
 * of two modes chosen in the constructor. In the normal mode the tree is built at once from caches
 * that earlier steps filled. In launcher mode a worker thread, started by Init, first fills those
 * same step caches from the launcher registration cache: site, application, x86 and x64 MSI
 * deployment configs, collections and supersedes. It then clears its progress messages and builds
 * the same tree. Tree updates made from the worker thread are passed to the UI thread with
 * Control.Invoke, and NextCommands controls which wizard buttons are offered at each stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;
using IOPath = System.IO.Path;
using CustomRequirement = Velvenor.ZenveVik.App.Common.CustomRequirement;
using RegistryDetectionMethod = Velvenor.ZenveVik.App.Common.RegistryDetectionMethod;
using System.IO;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Summary step whose base is given Back, Next and Cancel as its initial commands; the launcher
    /// worker replaces these through NextCommands.
    /// </summary>
    internal class UserControlStepSummary : UserControlDefault
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(UserControlStepSummary));

        /// <summary>
        /// Set only in launcher mode and otherwise left null, which is what makes Init do nothing
        /// in the normal mode.
        /// </summary>
        private System.Threading.Thread thread;

        /// <summary>
        /// These delegate types let the tree-updating methods call themselves again through
        /// Control.Invoke when they are entered from the worker thread.
        /// </summary>
        private delegate void AddMessageDel(string message);

        private delegate void ClearMessageDel();

        private delegate void InitAddCollectionsSummaryDel(CacheApplicationSelection cacheApplicationSelection);

        private delegate void InitRegisterApplicationSummaryDel();

        /// <summary>
        /// buildLauncherRegistrationData selects the mode: true defers all work to a background
        /// thread, false renders the summary synchronously during construction.
        /// </summary>
        public UserControlStepSummary(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy, bool buildLauncherRegistrationData = false)
            : base(stepType, configManager, cacheManager, sccmProxy,
                new[]
                {
                    Cmd.Back,
                    Cmd.Next,
                    Cmd.Cancel,
                })
        {
            InitializeComponent();

            if (buildLauncherRegistrationData)
            {
                // The thread is only created here; Init starts it, so construction stays quick and
                // the caches are not touched yet.
                thread = new System.Threading.Thread(BuildLauncherRegistrationData);
            }
            else
            {
                // Rendering here reads the step caches right away, so the earlier steps must
                // already have filled them when this control is constructed.
                ShowSummary();
            }
        }

        /// <summary>
        /// In launcher mode this must run at most once, because Thread.Start throws
        /// ThreadStateException on a thread that has already been started.
        /// </summary>
        public override void Init()
        {
            if (thread != null)
            {
                thread.Start();
            }
        }

        protected override string GetTitle()
        {
            return LanguageManager.GetString(MLExpression.SummaryStepTitle);
        }

        /// <summary>
        /// From the worker thread, Invoke runs this same method on the UI thread and waits for it,
        /// so progress messages appear in call order; on the UI thread it adds a top-level node
        /// whose text is capped by LimitString.
        /// </summary>
        private void AddMessage(string message)
        {
            if (treeViewSummary.InvokeRequired)
            {
                treeViewSummary.Invoke(new AddMessageDel(AddMessage), new object[] { message });
            }
            else
            {
                treeViewSummary.Nodes.Add(new TreeNode(LimitString(message)));
            }
        }

        /// <summary>
        /// Same marshalling pattern as AddMessage; removes every top-level node, including progress
        /// messages and any earlier summary.
        /// </summary>
        private void ClearMessages()
        {
            if (treeViewSummary.InvokeRequired)
            {
                treeViewSummary.Invoke(new ClearMessageDel(ClearMessages));
            }
            else
            {
                treeViewSummary.Nodes.Clear();
            }
        }

        /// <summary>
        /// A null SelectedApplication in the application-selection cache means a new application is
        /// being registered; otherwise the summary lists collection work for the selected, existing
        /// application.
        /// </summary>
        private void ShowSummary()
        {
            CacheApplicationSelection cacheAppSelection = (CacheApplicationSelection)CacheManager.GetCache(CacheType.StepApplicationSelection);

            if (cacheAppSelection.SelectedApplication == null)
            {
                InitRegisterApplicationSummary();
            }
            else
            {
                InitAddCollectionsSummary(cacheAppSelection);
            }
        }

        #region Launcher registration

        /// <summary>
        /// Runs on the worker thread and sets NextCommands three times: empty while working,
        /// Back/Next/Cancel on success, and only Close on failure.
        /// </summary>
        private void BuildLauncherRegistrationData()
        {
            // The GUI language is set before any localized string is fetched by this method.
            LanguageManager.SetLanguage(ConfigManager.GuiLanguage);
            // An empty command list offers no navigation while the caches are being filled.
            NextCommands = new List<Cmd>();

            try
            {
                // Order matters: BuildRegistrationData fills the caches and posts progress lines,
                // ClearMessages removes those lines, and ShowSummary then renders from the freshly
                // filled caches.
                BuildRegistrationData();
                ClearMessages();
                ShowSummary();

                // Replaces the Next/Back list that BuildRegistrationData sets at its end.
                NextCommands = new List<Cmd>
                {
                    Cmd.Back,
                    Cmd.Next,
                    Cmd.Cancel,
                };
            }
            catch (Exception e)
            {
                // Any failure in building or rendering ends the wizard here; only Close is offered
                // and the tree shows just the log-file message, so the cause is logged.
                Log.Error("Building the launcher registration data failed", e);
                ClearMessages();
                AddMessage(LanguageManager.GetString(MLExpression.ErrorLogfile));

                NextCommands = new List<Cmd>
                {
                    Cmd.Close,
                };
            }
        }

        /// <summary>
        /// Strings of at most 256 characters are returned unchanged; longer ones are cut to their
        /// first 256 characters and given "...", so a 300-character message becomes 259 characters.
        /// </summary>
        private string LimitString(string value)
        {
            const int MaximumLength = 256;
            return value.Length <= MaximumLength ? value : value.Substring(0, MaximumLength) + "...";
        }

        /// <summary>
        /// Builds two top-level nodes: Sccm, holding the site display name and host name, and
        /// Application, holding the product display name with one child per deployment config.
        /// </summary>
        private void InitRegisterApplicationSummary()
        {
            if (treeViewSummary.InvokeRequired)
            {
                treeViewSummary.Invoke(new InitRegisterApplicationSummaryDel(InitRegisterApplicationSummary));
            }
            else
            {
                CacheApplication cacheApplication = (CacheApplication)CacheManager.GetCache(CacheType.StepApplication);
                CacheSccmSite cacheSccmSite = (CacheSccmSite)CacheManager.GetCache(CacheType.StepSccmSite);
                CacheDeploymentType cacheDeploymentType = (CacheDeploymentType)CacheManager.GetCache(CacheType.StepDeploymentType);

                var lstDeploymentTypeNode = new List<TreeNode>();

                // Each config collects up to four optional groups (installation, detection, App-V
                // option, requirements); a group node is added only when it has entries.
                foreach (var deploymentConfig in cacheDeploymentType.DeploymentConfigs)
                {
                    var lstInstallationSummaryNode = new List<TreeNode>();
                    var lstDetectionMethodNode = new List<TreeNode>();
                    TreeNode deploymentOptionFastNetworkNode = null;

                    // Msi and Script configs are both read as ScriptDeploymentConfig; every other
                    // type is handled as App-V in the else branch.
                    if ((deploymentConfig.Type == DeploymentConfigType.Msi) || (deploymentConfig.Type == DeploymentConfigType.Script))
                    {
                        var scriptDeploymentConfig = deploymentConfig as ScriptDeploymentConfig;

                        // Only the program lines are capped with LimitString, since full command
                        // lines can be long; the detection lines below are not capped.
                        lstInstallationSummaryNode.Add(new TreeNode(LimitString(string.Format("{0} {1}", LanguageManager.GetString(MLExpression.OnlineInstallationProgram), scriptDeploymentConfig.InstallationProgram))));
                        lstInstallationSummaryNode.Add(new TreeNode(LimitString(string.Format("{0} {1}", LanguageManager.GetString(MLExpression.OnlineUninstallProgram), scriptDeploymentConfig.UninstallProgram))));

                        if (scriptDeploymentConfig.RunProgramAs32BitProcess)
                        {
                            lstInstallationSummaryNode.Add(new TreeNode(LanguageManager.GetString(MLExpression.RunProgramAs32Bit)));
                        }

                        // Only registry detection methods are listed; any other detection type
                        // leaves the detection group empty, so it is left out.
                        if (scriptDeploymentConfig.DetectionMethod.Type == DetectionMethodType.Registry)
                        {
                            var registryDetectionMethod = scriptDeploymentConfig.DetectionMethod as RegistryDetectionMethod;

                            lstDetectionMethodNode.Add(new TreeNode(string.Format("{0} {1}", LanguageManager.GetString(MLExpression.HivePath), registryDetectionMethod.Key)));
                            lstDetectionMethodNode.Add(new TreeNode(string.Format("{0} {1}", LanguageManager.GetString(MLExpression.HiveValue), registryDetectionMethod.ValueName)));
                            lstDetectionMethodNode.Add(new TreeNode(string.Format("{0} {1}", LanguageManager.GetString(MLExpression.RegistryDataType), registryDetectionMethod.ValueKind)));
                            lstDetectionMethodNode.Add(new TreeNode(string.Format("{0} {1}", LanguageManager.GetString(MLExpression.Value), registryDetectionMethod.Value)));

                            // The 32-bit flag is shown under both the installation and the
                            // detection group.
                            if (scriptDeploymentConfig.RunProgramAs32BitProcess)
                            {
                                lstDetectionMethodNode.Add(new TreeNode(LanguageManager.GetString(MLExpression.RunProgramAs32Bit)));
                            }
                        }
                    }
                    else // DeploymentConfigType.AppV
                    {
                        var appVDeploymentConfig = deploymentConfig as AppVDeploymentConfig;
                        // The option's enum name plus "Option" must name an MLExpression member,
                        // for example a value Foo gives "FooOption"; if no such member exists,
                        // Enum.Parse throws ArgumentException.
                        string mlOption = string.Format("{0}Option", appVDeploymentConfig.DeploymentOptionFastNetwork);
                        MLExpression mlValue = (MLExpression)Enum.Parse(typeof(MLExpression), mlOption);
                        deploymentOptionFastNetworkNode = new TreeNode(string.Format("{0}", LanguageManager.GetString(mlValue)));
                    }

                    var lstRequirementNode = new List<TreeNode>();

                    if (deploymentConfig.Requirements != null)
                    {
                        // A custom requirement is listed only when an option is selected, as
                        // "Name: OptionName".
                        foreach (var customRequirement in deploymentConfig.Requirements.CustomRequirements)
                        {
                            var requirementOption = customRequirement.Options.SelectedOption;

                            if (requirementOption != null)
                            {
                                lstRequirementNode.Add(new TreeNode(string.Format("{0}: {1}", customRequirement.Name, requirementOption.Name)));
                            }
                        }
                    }

                    // Architecture, primary device and language entries are shown only when
                    // Requirements is set and they differ from their default.
                    if (deploymentConfig.Requirements != null && deploymentConfig.Requirements.Architecture != Architecture.Unknown)
                    {
                        lstRequirementNode.Add(new TreeNode(string.Format("{0}: {1}", LanguageManager.GetString(MLExpression.Architecture), ArchitectureFormatter.ToString(deploymentConfig.Requirements.Architecture))));
                    }

                    if (deploymentConfig.Requirements != null && deploymentConfig.Requirements.PrimaryDeviceCondition != PrimaryDeviceCondition.None)
                    {
                        lstRequirementNode.Add(new TreeNode(PrimaryDeviceConditionFormatter.ToString(deploymentConfig.Requirements.PrimaryDeviceCondition)));
                    }

                    // The Count() check prevents an empty "Languages:" line.
                    if (deploymentConfig.Requirements != null && deploymentConfig.Requirements.Iso639LanguageCodes != null && deploymentConfig.Requirements.Iso639LanguageCodes.Count() > 0)
                    {
                        var languageCodes = string.Empty;

                        foreach (var value in deploymentConfig.Requirements.Iso639LanguageCodes)
                        {
                            // Codes are joined with ", ", so en then de gives "en, de"; the order
                            // follows the collection's enumeration.
                            languageCodes = languageCodes.Length == 0 ? value : string.Format("{0}, {1}", languageCodes, value);
                        }

                        lstRequirementNode.Add(new TreeNode(string.Format("{0}: {1}", LanguageManager.GetString(MLExpression.Languages), languageCodes)));
                    }

                    // DisplayName is the node text, and the groups built above become its
                    // children.
                    var innerNodeDeploymentType = new TreeNode(deploymentConfig.DisplayName);

                    if (lstInstallationSummaryNode.Any())
                    {
                        innerNodeDeploymentType.Nodes.Add(new TreeNode(LanguageManager.GetString(MLExpression.SummaryDetectionMethodCommand), lstInstallationSummaryNode.ToArray()));
                    }

                    if (lstDetectionMethodNode.Any())
                    {
                        innerNodeDeploymentType.Nodes.Add(new TreeNode(LanguageManager.GetString(MLExpression.SummaryDetectionMethod), lstDetectionMethodNode.ToArray()));
                    }

                    if (deploymentOptionFastNetworkNode != null)
                    {
                        TreeNode[] deploymentOptionList = { deploymentOptionFastNetworkNode };
                        innerNodeDeploymentType.Nodes.Add(new TreeNode(LanguageManager.GetString(MLExpression.Deployment2), deploymentOptionList));
                    }

                    if (lstRequirementNode.Count > 0)
                    {
                        innerNodeDeploymentType.Nodes.Add(new TreeNode(LanguageManager.GetString(MLExpression.Requirements), lstRequirementNode.ToArray()));
                    }

                    lstDeploymentTypeNode.Add(innerNodeDeploymentType);
                }

                // Sccm is added before Application, and ExpandAll then opens every level so the
                // whole summary is visible without clicking.
                treeViewSummary.Nodes.Add(new TreeNode(LanguageManager.GetString(MLExpression.Sccm), new[] { new TreeNode(cacheSccmSite.SccmSite.DisplayName), new TreeNode(cacheSccmSite.SccmSite.HostName) }));
                treeViewSummary.Nodes.Add(new TreeNode(LanguageManager.GetString(MLExpression.Application), new[] { new TreeNode(cacheApplication.ProductInfo.DisplayName, lstDeploymentTypeNode.ToArray()) }));
                treeViewSummary.ExpandAll();
            }            
        }        

        /// <summary>
        /// Adds an Sccm node, then a new-collections node and a deploy node, each only when it has
        /// entries; the tree is not cleared first.
        /// </summary>
        private void InitAddCollectionsSummary(CacheApplicationSelection cacheApplicationSelection)
        {
            if (treeViewSummary.InvokeRequired)
            {
                treeViewSummary.Invoke(new InitAddCollectionsSummaryDel(InitAddCollectionsSummary), cacheApplicationSelection);
            }
            else
            {
                CacheSccmSite cacheSccmSite = (CacheSccmSite)CacheManager.GetCache(CacheType.StepSccmSite);
                CacheCollection cacheCollection = (CacheCollection)CacheManager.GetCache(CacheType.StepCollection);

                var tnSccmSite = new TreeNode[] { new TreeNode(cacheSccmSite.SccmSite.DisplayName), new TreeNode(cacheSccmSite.SccmSite.HostName) };
                treeViewSummary.Nodes.Add(new TreeNode(LanguageManager.GetString(MLExpression.Sccm), tnSccmSite));

                // The Where query is lazy and is enumerated again by Count() and Select; both read
                // the cached Collections.
                var lstCollectionCommand = cacheCollection.Collections.Where(x => x.IsNew && x.CreateCollection);

                if (lstCollectionCommand.Count() > 0)
                {
                    TreeNode[] tnCreateCollection = lstCollectionCommand.Select(x => new TreeNode(x.CollectionName)).ToArray();
                    treeViewSummary.Nodes.Add(new TreeNode(LanguageManager.GetString(MLExpression.NewCollections), tnCreateCollection));
                }

                // Matches new collections that will be created and existing ones with ForceDeploy;
                // after GetCollection sets both flags to true, every command lands here.
                var notDeployList = cacheCollection.Collections.Where(x => (x.IsNew && x.CreateCollection) || (!x.IsNew && x.ForceDeploy));

                if (notDeployList.Count() > 0)
                {
                    // The localized format receives the selected application's display name as {0}
                    // and the collection name as {1}.
                    TreeNode[] tnNotDeploy = notDeployList.Select(x => new TreeNode(string.Format(LanguageManager.GetString(MLExpression.SummaryNotDeployCollections), cacheApplicationSelection.SelectedApplication.DisplayName, x.CollectionName))).ToArray();
                    treeViewSummary.Nodes.Add(new TreeNode(LanguageManager.GetString(MLExpression.NotDeployCollections), tnNotDeploy));
                }

                treeViewSummary.ExpandAll();
            }
        }

        /// <summary>
        /// Builds one MSI deployment config for the launcher. The product and deployment-type joins
        /// form a prefix that names both log files and the registry detection key, so x86 and x64
        /// stay apart only through deploymentTypeInfo.
        /// </summary>
        private AbstractDeploymentConfig CreateDeploymentConfig(ProductInfo productInfo, DeploymentTypeInfo deploymentTypeInfo, string logDirectory, string licenseKey, IEnumerable<string> customParams)
        {
            string logPrefix = productInfo.Join('_') + "_" + deploymentTypeInfo.Join('_');

            string logFileInstall = IOPath.Combine(logDirectory, logPrefix + "_Install_MSI.log");
            string logFileUninstall = IOPath.Combine(logDirectory, logPrefix + "_Uninstall_MSI.log");

            // Parameters are joined with single spaces, so ["A=1","B=2"] gives "A=1 B=2"; null or
            // empty gives an empty string and leaves a trailing space in the install command.
            string strCustomParam = customParams != null && customParams.Any() ? string.Join(" ", customParams.ToArray()) : string.Empty;

            string registryPath = ConfigManager.LauncherRegistrationConfiguration.PathRegistry;
            // Path.Combine joins with the platform directory separator, giving PathRegistry\prefix
            // on Windows.
            string registryKey = IOPath.Combine(registryPath, logPrefix);
            // The enum is formatted by its name, so Architecture.X86 gives
            // "LauncherSetup_X86.msi".
            string msiName = string.Format("LauncherSetup_{0}.msi", deploymentTypeInfo.Architecture);
            // Silent install (/qn) with verbose logging to the install log, passing the license
            // key, the package version and the extra parameters as MSI properties.
            string onlineInstallationProgram = string.Format(@"msiexec /i ""{0}"" /qn /l*v ""{1}"" CFG_LICENSEKEY={2} CFG_INFOPACKAGEVERSION={3} {4}", msiName, logFileInstall, licenseKey, productInfo.PackageVersion, strCustomParam);
            string onlineUninstallProgram = string.Format(@"msiexec /x ""{0}"" /qn /l*v ""{1}""", msiName, logFileUninstall);

            // Always false here, so the summary shows no 32-bit line for launcher configs.
            bool runProgramAs32BitProcess = false;
            // Installation is detected by a DWORD value "Installed" equal to 1 under the prefix
            // key.
            var detectionMethod = new RegistryDetectionMethod(registryKey, Microsoft.Win32.RegistryValueKind.DWord, "Installed", "1");
            var requirements = new Requirements
            {
                Architecture = deploymentTypeInfo.Architecture,
                PrimaryDeviceCondition = PrimaryDeviceCondition.Server,
                Iso639LanguageCodes = new HashSet<string>(),
                CustomRequirements = new List<CustomRequirement>(),
            };

            // Client cache configuration configured from config file
            bool persistContentInClientCache = ConfigManager.ScriptConfiguration.PersistContentInClientCache;

            // Return codes come from the MSI configuration section and client-cache persistence
            // from the script section.
            var deploymentConfig = new ScriptDeploymentConfig(deploymentTypeInfo, DeploymentConfigType.Msi)
            {
                InstallationProgram = onlineInstallationProgram,
                UninstallProgram = onlineUninstallProgram,
                RunProgramAs32BitProcess = runProgramAs32BitProcess,
                DetectionMethod = detectionMethod,
                Requirements = requirements,
                PersistContentInClientCache = persistContentInClientCache,
                ReturnCodes = ConfigManager.MsiConfiguration.ReturnCodes
            };

            return deploymentConfig;
        }

        /// <summary>
        /// Returns the applications on the site with this manufacturer and product name whose
        /// deployment types match the given configs exactly by name and count; a failed connection
        /// gives an empty list.
        /// </summary>
        private IEnumerable<Supersede> ListSupersedes(SccmSiteInfo sccmSiteInfo, string manufacturer, string productName, IEnumerable<AbstractDeploymentConfig> deploymentConfigs)
        {
            var supersedes = new List<Supersede>();
            int deploymentTypeCount = deploymentConfigs.Count();
            bool connected = SccmProxy.Connect(sccmSiteInfo.HostName, sccmSiteInfo.UserName, sccmSiteInfo.Password);

            if (connected)
            {
                var applications = SccmProxy.GetApplicationsByManufacturerAndProductName(manufacturer, productName);

                foreach (var application in applications)
                {
                    // Each candidate's deployment-type names are loaded from the site for the
                    // comparison below.
                    var supersede = new Supersede(application.Key, application.Value, SccmProxy.GetDeploymentTypesByApplication(application.Key));
                    bool isValid = true;

                    // The count check together with the containment check keeps only exact
                    // matches: with configs for x86 and x64, an application with those two types
                    // is kept, and one with a third type is dropped by the count.
                    if (supersede.DeploymentTypes.Count() == deploymentTypeCount)
                    {
                        foreach (var deploymentConfig in deploymentConfigs)
                        {
                            if (!supersede.DeploymentTypes.Contains(deploymentConfig.DisplayName))
                            {
                                isValid = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        isValid = false;
                    }

                    if (isValid)
                    {
                        supersedes.Add(supersede);
                    }
                }
            }

            return supersedes;
        }

        /// <summary>
        /// Maps the configured collection code to a collection type and required flag and
        /// builds one collection command per site template. Unknown codes give an empty list.
        /// </summary>
        private IEnumerable<CollectionCommand> GetCollection(CacheSccmSite cacheSccmSite, CacheApplication cacheApplication, SccmProxy sccmProxy, string collectionCode, ICollectionNameProvider collectionNameProvider)
        {
            // Returned unchanged, and empty, for an unknown collection code.
            var collectionCommands = new List<CollectionCommand>();

            CollectionType collectionType;
            bool isRequired;

            switch (collectionCode)
            {
                case "USWR":
                    collectionType = CollectionType.User;
                    isRequired = true;
                    break;
                case "USWA":
                    collectionType = CollectionType.User;
                    isRequired = false;
                    break;
                case "DSWR":
                    collectionType = CollectionType.Device;
                    isRequired = true;
                    break;
                case "DSWA":
                    collectionType = CollectionType.Device;
                    isRequired = false;
                    break;
                default:
                    return collectionCommands;
            }

            // One command per collection template of the site; the name comes from the product,
            // the type, the required flag and the template suffix.
            foreach (var template in cacheSccmSite.SccmSite.CollectionTemplates)
            {
                // Uninstall templates are always required, whatever the code says.
                bool isRequiredDeployment = template.Action == CollectionAction.Uninstall || isRequired;
                string collectionName = collectionNameProvider.GetCollectionName(cacheApplication.ProductInfo, collectionType, isRequiredDeployment, template.Suffix);

                var collectionCommand = new CollectionCommand(collectionType, isRequiredDeployment, collectionName, template.Action, template.NotifyUser, template.WolEnabled);

                // The proxy connects again for every template; if Connect returns false, IsNew
                // keeps the value the CollectionCommand constructor gave it.
                if (sccmProxy.Connect(cacheSccmSite.SccmSite.HostName, cacheSccmSite.SccmSite.UserName, cacheSccmSite.SccmSite.Password))
                {
                    collectionCommand.IsNew = !sccmProxy.IsCollectionExisting(collectionCommand.CollectionName);
                }

                // Both flags are set for every command, so in the summary a new collection is
                // listed under new collections and under deploy, and an existing one only under
                // deploy.
                collectionCommand.ForceDeploy = true;
                collectionCommand.CreateCollection = true;

                collectionCommands.Add(collectionCommand);
            }

            return collectionCommands;
        }

        /// <summary>
        /// Fills the step caches in dependency order and posts a progress line before each stage:
        /// the site and application caches must be set before GetCollection reads them, and the
        /// deployment configs before ListSupersedes compares against them.
        /// </summary>
        private void BuildRegistrationData()
        {
            AddMessage(LanguageManager.GetString(MLExpression.SummaryMessageCacheLauncherRegistration));
            var cacheLauncherRegistration = (CacheLauncherRegistration)CacheManager.GetCache(CacheType.LauncherRegistration);

            AddMessage(LanguageManager.GetString(MLExpression.SummaryMessageCacheSccmSite));
            var cacheSccmSite = (CacheSccmSite)CacheManager.GetCache(CacheType.StepSccmSite);
            // The step caches are overwritten with the launcher data, so the later summary and the
            // steps after it see these values.
            cacheSccmSite.SccmSite = cacheLauncherRegistration.SccmSiteInfo;

            AddMessage(LanguageManager.GetString(MLExpression.SummaryMessageCacheApplication));
            var cacheApplication = (CacheApplication)CacheManager.GetCache(CacheType.StepApplication);
            cacheApplication.ProductInfo = cacheLauncherRegistration.TargetProductInfo;
            // The application path is DevelopmentDirectory\Manufacturer\ followed by the product
            // info joined with '_'.
            cacheApplication.PathApplication = IOPath.Combine(IOPath.Combine(cacheLauncherRegistration.SccmSiteInfo.DevelopmentDirectory, cacheLauncherRegistration.TargetProductInfo.Manufacturer), cacheLauncherRegistration.TargetProductInfo.Join('_'));

            // Find config name parameter
            string configName = string.Empty;

            // The key is compared after trimming and ignoring case, and the last matching
            // parameter wins; " CFG_INFOCONFIGNAME = Std " gives "Std", and "a=b=c" would give "b"
            // as the value.
            foreach (var paramItem in cacheLauncherRegistration.CustomParams)
            {
                // RemoveEmptyEntries leaves "CFG_INFOCONFIGNAME=" with a single part, so
                // keyValue[1] throws IndexOutOfRangeException, and BuildLauncherRegistrationData's
                // catch shows the log-file message.
                var keyValue = paramItem.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

                if (keyValue[0].Trim().Equals("CFG_INFOCONFIGNAME", StringComparison.InvariantCultureIgnoreCase))
                {
                    configName = keyValue[1].Trim();
                }
            }

            AddMessage(LanguageManager.GetString(MLExpression.SummaryMessageCacheDeploymentConfigs));
            // Two MSI deployment types with the same "ML" label and config name, differing only in
            // architecture, are built.
            var dti32 = new DeploymentTypeInfo(InstallationType.Msi, "ML", Architecture.X86, configName);
            var deploymentConfigX86 = CreateDeploymentConfig(cacheLauncherRegistration.TargetProductInfo, dti32, cacheLauncherRegistration.LogDirectory, cacheLauncherRegistration.LicenseKey, cacheLauncherRegistration.CustomParams);

            var dti64 = new DeploymentTypeInfo(InstallationType.Msi, "ML", Architecture.X64, configName);
            var deploymentConfigX64 = CreateDeploymentConfig(cacheLauncherRegistration.TargetProductInfo, dti64, cacheLauncherRegistration.LogDirectory, cacheLauncherRegistration.LicenseKey, cacheLauncherRegistration.CustomParams);

            var deploymentConfigs = new List<AbstractDeploymentConfig>();
            deploymentConfigs.Add(deploymentConfigX86);
            deploymentConfigs.Add(deploymentConfigX64);

            var cacheDeploymentType = (CacheDeploymentType)CacheManager.GetCache(CacheType.StepDeploymentType);
            cacheDeploymentType.DeploymentConfigs = deploymentConfigs;

            AddMessage(LanguageManager.GetString(MLExpression.SummaryMessageCacheCollections));
            // Collection names are resolved from product variables through the config manager.
            ICollectionNameProvider collectionNameProvider = new ProductVariableResolver(ConfigManager);
            var collectionCommands = GetCollection(cacheSccmSite, cacheApplication, this.SccmProxy, ConfigManager.LauncherRegistrationConfiguration.CollectionCode, collectionNameProvider);
            var cacheCollection = (CacheCollection)CacheManager.GetCache(CacheType.StepCollection);
            cacheCollection.Collections = collectionCommands;

            AddMessage(LanguageManager.GetString(MLExpression.SummaryMessageCacheSupersedes));
            var supersedes = new List<Supersede>();

            // With no previously registered product, an empty supersede list is still stored in
            // the cache.
            if (cacheLauncherRegistration.RegisteredProductInfo != null)
            {
                var fullSupersedes = ListSupersedes(cacheSccmSite.SccmSite, cacheLauncherRegistration.RegisteredProductInfo.Manufacturer, cacheLauncherRegistration.RegisteredProductInfo.ProductName, cacheDeploymentType.DeploymentConfigs);

                if (fullSupersedes.Any())
                {
                    // Only the candidate whose ProductName equals the registered product's
                    // DisplayName is kept; more than one such match makes SingleOrDefault throw
                    // InvalidOperationException, which ends in the caller's catch.
                    var supersede = fullSupersedes.SingleOrDefault(x => x.ProductName.Equals(cacheLauncherRegistration.RegisteredProductInfo.DisplayName));

                    if (supersede != null)
                    {
                        // The kept application is marked to be superseded and uninstalled.
                        supersede.Supersed = true;
                        supersede.Uninstall = true;
                        supersedes.Add(supersede);
                    }
                }
            }

            var cacheSupersedence = (CacheSupersedence)CacheManager.GetCache(CacheType.StepSupersedence);
            cacheSupersedence.Supersedes = supersedes;
            // This list holds only until BuildLauncherRegistrationData replaces it with Back, Next
            // and Cancel after ShowSummary.
            NextCommands = new List<Cmd>
            {
                Cmd.Next,
                Cmd.Back,
            };
        } 
        #endregion

        #region Component designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on an explicit dispose, before the
            // base class releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeViewSummary = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // treeViewSummary
            // 
            this.treeViewSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewSummary.HideSelection = false;
            this.treeViewSummary.Location = new System.Drawing.Point(0, 0);
            this.treeViewSummary.Name = "treeViewSummary";
            this.treeViewSummary.ShowRootLines = false;
            this.treeViewSummary.Size = new System.Drawing.Size(803, 660);
            this.treeViewSummary.TabIndex = 0;
            // 
            // UserControlStepSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeViewSummary);
            this.Name = "UserControlStepSummary";
            this.Size = new System.Drawing.Size(803, 660);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The single tree that holds the progress messages and the summary, docked to fill the
        /// whole control.
        /// </summary>
        private System.Windows.Forms.TreeView treeViewSummary; 
        #endregion
    }
}
