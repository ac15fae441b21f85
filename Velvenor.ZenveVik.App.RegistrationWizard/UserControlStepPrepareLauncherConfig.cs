/*
 * Builds a wizard step that shows one tab for each deployment type of the selected application,
 * and writes one launcher config for each type when the step is validated. Each tab holds six task
 * editors: pre-install, install, post-install, pre-uninstall, uninstall and post-uninstall. The
 * constructor takes the application and step caches from the cache manager and calls
 * LoadDeploymentTypes. That method scans the application folder, finds each type's
 * launcherConfig.xml, loads it with GenerateConfig.GetXml and passes the result to every editor.
 * The editor groups are stored in the step cache's UserControlList, and DoValidate walks that list
 * through GenerateLauncherConfig, recording the written names in the cache's GeneratedConfigFiles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.RegistrationWizard.PrepareLauncherConfig;
using Velvenor.ZenveVik.App.Sccm;
using System.IO;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    internal class UserControlStepPrepareLauncherConfig : UserControlDefault
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// cache and cachePrepareLauncherConfig are fetched with the same cache type;
        /// DeploymentConfigs is read through cache, while UserControlList and GeneratedConfigFiles
        /// are read through cachePrepareLauncherConfig.
        /// </summary>
        private CachePrepareLauncherConfig cache;
        private CacheSccmSite cacheSccmSite;
        private CacheApplication cacheApplication;
        private CachePrepareLauncherConfig cachePrepareLauncherConfig;

        private Label labelErrorMessage;
        private TabControl tabContainer;
        private Panel panelDeploymentTypes;
        private Label labelApplicationNameValue;
        private Label labelApplicationName;
        private IContainer components = null;

        /// <summary>
        /// Holds the file name of the deployment type last handled in GenerateLauncherConfig.
        /// </summary>
        public string LauncherConfigFileName { get; set; }

        public List<string> GeneratedConfigFiles { get; set; }

        /// <summary>
        /// Collects every file path found under the application folder for the deployment type
        /// being built; each task editor of that type is given this same list object.
        /// </summary>
        public List<string> Files { get; set; }

        public List<string> LauncherConfigList { get; set; }

        /// <summary>
        /// The base receives Next, Cancel and Back as this step's commands; LoadDeploymentTypes
        /// replaces them when deployment types are found.
        /// </summary>
        public UserControlStepPrepareLauncherConfig(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy)
            : base(stepType, configManager, cacheManager, sccmProxy, new[] { Cmd.Next, Cmd.Cancel, Cmd.Back })
        {
            // The controls must exist before their text is set and before LoadDeploymentTypes
            // fills tabContainer.
            InitializeComponent();

            // All caches and lists are set before LoadDeploymentTypes, which reads cache,
            // cacheApplication and Files; cacheApplication and its ProductInfo must be non-null
            // here, because DisplayName is read at once.
            this.cache = this.CacheManager.GetCache(CacheType.StepPrepareLauncherConfig) as CachePrepareLauncherConfig;
            cacheApplication = CacheManager.GetCache(CacheType.StepApplication) as CacheApplication;
            cacheSccmSite = CacheManager.GetCache(CacheType.StepSccmSite) as CacheSccmSite;
            cachePrepareLauncherConfig = CacheManager.GetCache(CacheType.StepPrepareLauncherConfig) as CachePrepareLauncherConfig;
            this.GeneratedConfigFiles = new List<string>();
            this.labelApplicationNameValue.Text = cacheApplication.ProductInfo.DisplayName;
            this.SetLang();
            this.Files = new List<string>();
            this.LauncherConfigList = new List<string>();

            this.LoadDeploymentTypes();
        }

        /// <summary>
        /// The step passes only when GenerateLauncherConfig completes; any exception it throws
        /// becomes a failed Status carrying the exception's message instead of leaving this method.
        /// </summary>
        public override Status DoValidate()
        {
            try
            {
                // validate the section here before leave to the next step
                // if the return is false, the window will not move to the next
                this.GenerateLauncherConfig();
                return new Status(true);
            }
            catch (Exception e)
            {
                return new Status(false, e.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void SetLang()
        {
            this.labelApplicationName.Text = LanguageManager.GetString(MLExpression.Application) + ":";
        }

        /// <summary>
        /// One GenerateConfig instance is created per call and assigned to every editor of every
        /// deployment type, so all of them work on the same object, which is not renewed between
        /// types.
        /// </summary>
        private void GenerateLauncherConfig()
        {
            var generateConfig = new GenerateConfig();
            cachePrepareLauncherConfig.GeneratedConfigFiles.Clear();

            for (int i = 0; i < cachePrepareLauncherConfig.UserControlList.Count; i++)
            {
                cachePrepareLauncherConfig.UserControlList[i].UserControlInstallTask.generateConfig = generateConfig;
                cachePrepareLauncherConfig.UserControlList[i].UserControlInstallTask.GetProperties();
                // Read after this editor's GetProperties call; LoadDeploymentTypes set it to the
                // path that GetLauncherConfig found for this type, or to an empty string.
                LauncherConfigFileName = cachePrepareLauncherConfig.UserControlList[i].UserControlInstallTask.LauncherConfigFileName;

                cachePrepareLauncherConfig.UserControlList[i].UserControlPreInstallTask.generateConfig = generateConfig;
                cachePrepareLauncherConfig.UserControlList[i].UserControlPreInstallTask.GetProperties();

                cachePrepareLauncherConfig.UserControlList[i].UserControlPostInstallTask.generateConfig = generateConfig;
                cachePrepareLauncherConfig.UserControlList[i].UserControlPostInstallTask.GetProperties();

                cachePrepareLauncherConfig.UserControlList[i].UserControlPreUninstallTask.generateConfig = generateConfig;
                cachePrepareLauncherConfig.UserControlList[i].UserControlPreUninstallTask.GetProperties();

                cachePrepareLauncherConfig.UserControlList[i].UserControlUninstallTask.generateConfig = generateConfig;
                cachePrepareLauncherConfig.UserControlList[i].UserControlUninstallTask.GetProperties();

                cachePrepareLauncherConfig.UserControlList[i].UserControlPostUninstallTask.generateConfig = generateConfig;
                cachePrepareLauncherConfig.UserControlList[i].UserControlPostUninstallTask.GetProperties();

                // The name is set on the shared object just before CreateXml, once per deployment
                // type; with two types, CreateXml runs twice, once with each type's name.
                generateConfig.LauncherConfigFileName = LauncherConfigFileName;
                generateConfig.CreateXml(LauncherConfigFileName);
                // The list is cleared once before the loop, so it names every file written.
                cachePrepareLauncherConfig.GeneratedConfigFiles.Add(LauncherConfigFileName);
            }
        }

        /// <summary>
        /// Cached deployment configs take precedence, and they are read from the application folder
        /// only when the cache has none; either way the result is copied into a new list. Tab pages
        /// and UserControlList are emptied first, so a repeated load rebuilds them instead of
        /// appending.
        /// </summary>
        private void LoadDeploymentTypes()
        {
            try
            {
                List<AbstractDeploymentConfig> deploymentConfigs = null;
                if (cache.DeploymentConfigs == null)
                {
                    deploymentConfigs = DeploymentConfigReader.Read(
                                cacheApplication.PathApplication,
                                ConfigManager,
                                cacheApplication.ProductInfo)
                            .ToList();
                }
                else
                {
                    deploymentConfigs = cache.DeploymentConfigs.ToList();
                }

                this.tabContainer.TabPages.Clear();
                cachePrepareLauncherConfig.UserControlList.Clear();
                // With no deployment types, tabContainer stays hidden, the "<No Deployment Types
                // found>" label stays shown and the commands given to the base are kept.
                if (deploymentConfigs.Count > 0)
                {
                    this.tabContainer.Visible = true;
                    this.labelErrorMessage.Visible = false;
                    
                    this.NextCommands = new List<Cmd> { Cmd.Back, Cmd.Cancel, Cmd.Next };

                    foreach (var deploymentConfig in deploymentConfigs)
                    {
                        // If there're no per-deployment type requirements defined initialize them with the global requirements
                        if (deploymentConfig.Requirements.CustomRequirements.Count() == 0)
                        {
                            // Each global requirement goes through Clone into a new list, so this
                            // deployment type gets its own list object rather than the one
                            // ConfigManager holds.
                            deploymentConfig.Requirements.CustomRequirements =
                                this.ConfigManager.CustomRequirements.Select(x => x.Clone()).ToList();
                        }
                        // Spaces become underscores to form the folder name matched in file paths;
                        // for example, "Main Install" gives "Main_Install".
                        string deployFolder = deploymentConfig.DisplayName.Replace(' ', '_');
                        // Fills Files with every file below the application folder; because Files
                        // is emptied at the end of each pass, each deployment type rescans the
                        // whole tree.
                        DirSearch(cacheApplication.PathApplication);
                        var xmlfileName = this.GetLauncherConfig(deployFolder);

                        var generateConfig = new GenerateConfig();
                        // When no launcherConfig.xml was found, xmlfileName is an empty string,
                        // and GetXml receives that.
                        var launcherConfig = generateConfig.GetXml(xmlfileName);

                        this.tabContainer.TabPages.Add(deploymentConfig.DisplayName, deploymentConfig.DisplayName);
                        // The tab just added is the last one, so two deployment types sharing a
                        // display name get a tab each.
                        var tabPage = this.tabContainer.TabPages[this.tabContainer.TabPages.Count - 1];
                        // The inner tab control is sized to the outer one first; setting Dock to
                        // Fill after adding it to the tab page makes it follow the page's size.
                        var taskTabControl = new TabControl();
                        taskTabControl.Width = tabContainer.Width;
                        taskTabControl.Height = tabContainer.Height;
                        var launcherConfigUserControl = new LauncherConfigUserControl();
                        // Each of the six editors gets the same Files list, the same deployFolder
                        // and the same loaded launcherConfig, and is stored on
                        // launcherConfigUserControl so GenerateLauncherConfig can reach it.
                        var preInstallTaskTabPage = new TabPage("Pre Install Task");
                        var userControlPreInstallTask = new UserControlPreInstallTask();
                        userControlPreInstallTask.Files = Files;
                        userControlPreInstallTask.DeployFolder = deployFolder;
                        userControlPreInstallTask.Init(launcherConfig);
                        preInstallTaskTabPage.Controls.Add(userControlPreInstallTask);
                        taskTabControl.TabPages.Add(preInstallTaskTabPage);
                        launcherConfigUserControl.UserControlPreInstallTask = userControlPreInstallTask;

                        var installTaskTabPage = new TabPage("Install Task");
                        var userControlInstallTask = new UserControlInstallTask();
                        userControlInstallTask.Files = Files;
                        // Only the install editor receives the config file path;
                        // GenerateLauncherConfig reads it back from this editor.
                        userControlInstallTask.LauncherConfigFileName = xmlfileName;
                        userControlInstallTask.DeployFolder = deployFolder;
                        userControlInstallTask.Init(launcherConfig);
                        installTaskTabPage.Controls.Add(userControlInstallTask);
                        taskTabControl.TabPages.Add(installTaskTabPage);
                        launcherConfigUserControl.UserControlInstallTask = userControlInstallTask;

                        var postInstallTaskTabPage = new TabPage("Post Install Task");
                        var userControlPostInstallTask = new UserControlPostInstallTask();
                        userControlPostInstallTask.Files = Files;
                        userControlPostInstallTask.DeployFolder = deployFolder;
                        userControlPostInstallTask.Init(launcherConfig);
                        postInstallTaskTabPage.Controls.Add(userControlPostInstallTask);
                        taskTabControl.TabPages.Add(postInstallTaskTabPage);
                        launcherConfigUserControl.UserControlPostInstallTask = userControlPostInstallTask;

                        var preUninstallTaskTabPage = new TabPage("Pre Uninstall Task");
                        var userControlPreUninstallTask = new UserControlPreUninstallTask();
                        userControlPreUninstallTask.Files = Files;
                        userControlPreUninstallTask.DeployFolder = deployFolder;
                        userControlPreUninstallTask.Init(launcherConfig);
                        preUninstallTaskTabPage.Controls.Add(userControlPreUninstallTask);
                        taskTabControl.TabPages.Add(preUninstallTaskTabPage);
                        launcherConfigUserControl.UserControlPreUninstallTask = userControlPreUninstallTask;

                        var uninstallTaskTabPage = new TabPage("Uninstall Task");
                        var userControlUninstallTask = new UserControlUninstallTask();
                        userControlUninstallTask.Files = Files;
                        userControlUninstallTask.DeployFolder = deployFolder;
                        userControlUninstallTask.Init(launcherConfig);
                        uninstallTaskTabPage.Controls.Add(userControlUninstallTask);
                        taskTabControl.TabPages.Add(uninstallTaskTabPage);
                        launcherConfigUserControl.UserControlUninstallTask = userControlUninstallTask;

                        var postUninstallTaskTabPage = new TabPage("Post Uninstall Task");
                        var userControlPostUninstallTask = new UserControlPostUninstallTask();
                        userControlPostUninstallTask.Files = Files;
                        userControlPostUninstallTask.DeployFolder = deployFolder;
                        userControlPostUninstallTask.Init(launcherConfig);
                        postUninstallTaskTabPage.Controls.Add(userControlPostUninstallTask);
                        taskTabControl.TabPages.Add(postUninstallTaskTabPage);
                        launcherConfigUserControl.UserControlPostUninstallTask = userControlPostUninstallTask;

                        tabPage.Controls.Add(taskTabControl);
                        taskTabControl.Dock = DockStyle.Fill;

                        // UserControlList is emptied with the tabs above, so it holds the editors
                        // of the step now shown.
                        cachePrepareLauncherConfig.UserControlList.Add(launcherConfigUserControl);
                        // Emptied so that the next deployment type's DirSearch starts from an
                        // empty list; the editors created above hold a reference to this same list
                        // object.
                        Files.Clear();
                    }
                }
            }
            catch(Exception e)
            {
                // Any exception, for example from DeploymentConfigReader.Read or GetXml, is logged
                // and reported in a dialog, and the tabs and editors built before the failure stay
                // in place.
                Log.Error(e.Message);
                MessageBox.Show("Read data from structure failed");
            }
        }

        /// <summary>
        /// Returns the first file whose path ends in "\&lt;deployFolder&gt;\launcherConfig.xml", or
        /// an empty string if none does.
        /// </summary>
        public string GetLauncherConfig(string deployFolder)
        {
            // On Windows this gives "Main_Install\launcherConfig.xml"; with the separator prefixed
            // below, "C:\App\Main_Install\launcherConfig.xml" matches, while
            // "C:\App\Old_Main_Install\launcherConfig.xml" does not.
            string launcherConfigFile = Path.Combine(deployFolder, "launcherConfig.xml");

            LauncherConfigList.Clear();
            foreach (var file in Files)
            {
                if (file.EndsWith(Path.DirectorySeparatorChar + launcherConfigFile))
                {
                    return file;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Walks depth-first, adding each directory's files before walking its subdirectories. An
        /// exception in one directory shows its message and skips the rest of that directory, while
        /// the parent's walk goes on with the next sibling. The method returns the shared Files
        /// list itself.
        /// </summary>
        private List<string> DirSearch(string searchDir)
        {
            try
            {
                foreach (string f in Directory.GetFiles(searchDir))
                {
                    Files.Add(f);
                }

                foreach (string d in Directory.GetDirectories(searchDir))
                {
                    DirSearch(d);
                }
            }
            catch (System.Exception excpt)
            {
                MessageBox.Show(excpt.Message);
            }

            return Files;
        }

        /// <summary>
        /// In this layout tabContainer starts hidden, so labelErrorMessage shows until
        /// LoadDeploymentTypes finds deployment types; both sit in panelDeploymentTypes, which is
        /// anchored on all four sides so it resizes with the step.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelErrorMessage = new Label();
            this.tabContainer = new TabControl();
            this.panelDeploymentTypes = new Panel();
            this.labelApplicationNameValue = new Label();
            this.labelApplicationName = new Label();
            this.panelDeploymentTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelErrorMessage
            // 
            this.labelErrorMessage.AutoSize = true;
            this.labelErrorMessage.Location = new Point(19, 24);
            this.labelErrorMessage.Name = "labelErrorMessage";
            this.labelErrorMessage.Size = new Size(154, 13);
            this.labelErrorMessage.TabIndex = 1;
            this.labelErrorMessage.Text = "<No Deployment Types found>";
            // 
            // tabContainer
            // 
            this.tabContainer.Dock = DockStyle.Fill;
            this.tabContainer.Location = new Point(0, 0);
            this.tabContainer.Name = "tabContainer";
            this.tabContainer.SelectedIndex = 0;
            this.tabContainer.Size = new Size(607, 507);
            this.tabContainer.TabIndex = 0;
            this.tabContainer.Visible = false;
            // 
            // panelDeploymentTypes
            // 
            this.panelDeploymentTypes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelDeploymentTypes.Controls.Add(this.labelErrorMessage);
            this.panelDeploymentTypes.Controls.Add(this.tabContainer);
            this.panelDeploymentTypes.Location = new Point(3, 19);
            this.panelDeploymentTypes.Name = "panelDeploymentTypes";
            this.panelDeploymentTypes.Size = new Size(607, 507);
            this.panelDeploymentTypes.TabIndex = 11;
            // 
            // labelApplicationNameValue
            // 
            this.labelApplicationNameValue.AutoSize = true;
            this.labelApplicationNameValue.Location = new Point(145, 3);
            this.labelApplicationNameValue.Name = "labelApplicationNameValue";
            this.labelApplicationNameValue.Size = new Size(132, 13);
            this.labelApplicationNameValue.TabIndex = 9;
            this.labelApplicationNameValue.Text = "<Application Name Value>";
            // 
            // labelApplicationName
            // 
            this.labelApplicationName.AutoSize = true;
            this.labelApplicationName.Location = new Point(6, 3);
            this.labelApplicationName.Name = "labelApplicationName";
            this.labelApplicationName.Size = new Size(71, 13);
            this.labelApplicationName.TabIndex = 7;
            this.labelApplicationName.Text = "<Application>";
            // 
            // UserControlStepPrepareLauncherConfig
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelDeploymentTypes);
            this.Controls.Add(this.labelApplicationNameValue);
            this.Controls.Add(this.labelApplicationName);
            this.Name = "UserControlStepPrepareLauncherConfig";
            this.Size = new Size(607, 526);
            this.panelDeploymentTypes.ResumeLayout(false);
            this.panelDeploymentTypes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
