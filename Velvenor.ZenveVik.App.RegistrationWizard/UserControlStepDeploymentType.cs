/*
 * Shows the chosen application's name and its localized description, and builds one editor tab for
 * each deployment variant. The constructor reads the application and site caches to fill the
 * header. LoadDeploymentTypes then fills the tabs, either from the package path or from the list
 * saved on an earlier visit, and enables Next only when at least one variant exists. DoValidate
 * asks every tab's editor to validate itself. Only when all of them pass does it write the variant
 * list and the edited description back into the shared caches, which later steps and return visits
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Wizard step that shows the package, edits its localized description and holds one tab per
    /// deployment variant.
    /// </summary>
    internal class UserControlStepDeploymentType : UserControlDefault
    {
        /// <summary>
        /// A null DeploymentConfigs here is what makes LoadDeploymentTypes read the variants from
        /// the package path; DoValidate fills it once every tab validates.
        /// </summary>
        private readonly CacheDeploymentType cache;
        /// <summary>
        /// Supplies the display name, the package path and ProductInfo; DoValidate writes the
        /// edited description back onto that same ProductInfo.
        /// </summary>
        private readonly CacheApplication cacheApplication;

        private TabControl tabContainer;
        private Label labelErrorMessage;
        private Label labelApplicationName;
        private Label labelLocalizedApplicationDescription;
        private Label labelApplicationNameValue;
        private TextBox textBoxLocalizedApplicationDescription;
        private Panel panelDeploymentTypes;
        private System.ComponentModel.IContainer components = null;

        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public UserControlStepDeploymentType(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy, ILocalizedDescriptionProvider localizedDescriptionProvider) :
            base(stepType, configManager, cacheManager, sccmProxy, new[] { Cmd.Back, Cmd.Cancel })
        {
            // Must run first, because the lines below write into the labels and the text box that
            // it creates.
            InitializeComponent();

            // The caches are fetched with 'as', so a cache of another type surfaces as a null
            // reference further on.
            cache = cacheManager.GetCache(CacheType.StepDeploymentType) as CacheDeploymentType;
            cacheApplication = cacheManager.GetCache(CacheType.StepApplication) as CacheApplication;
            var cacheSccm = cacheManager.GetCache(CacheType.StepSccmSite) as CacheSccmSite;

            labelApplicationNameValue.Text = cacheApplication.ProductInfo.DisplayName;
            // The designer limits the text box to 2049 characters.
            textBoxLocalizedApplicationDescription.Text = localizedDescriptionProvider.GetLocalizedDescriptionName(cacheApplication.ProductInfo, cacheSccm.SccmSite);

            // SetLang replaces the designer's placeholder texts; LoadDeploymentTypes may then
            // widen NextCommands to include Next.
            SetLang();
            LoadDeploymentTypes();
        }

        public override Status DoValidate()
        {
            bool success = true;

            // Each failing tab's message is appended straight after this text, with no separator
            // added here.
            string message = LanguageManager.GetString(MLExpression.NOT_VALID);

            // Example: with two tabs where the second fails, the first tab's config is collected
            // but then dropped, and both caches stay unchanged.
            List<AbstractDeploymentConfig> configsValidated = new List<AbstractDeploymentConfig>();

            // Every tab is validated, even after a failure, so the message gathers the errors of
            // all variants at once.
            foreach (TabPage tabPage in tabContainer.TabPages)
            {
                // Each tab holds exactly one control, the variant editor added in
                // LoadDeploymentTypes.
                Status statusValidation = (tabPage.Controls[0] as UserControlDeploymentType).DoValidate();

                if (statusValidation.Success)
                {
                    configsValidated.Add((tabPage.Controls[0] as UserControlDeploymentType).GetDeploymentType());
                }
                else
                {
                    success = false;
                    message += statusValidation.Message;
                }
            }

            // Add deploymenttype to cache
            if (success)
            {
                // Replaces the whole earlier list, so a return visit rebuilds its tabs from
                // exactly these configs.
                cache.DeploymentConfigs = configsValidated;
                cacheApplication.ProductInfo.LocalizedDescription = textBoxLocalizedApplicationDescription.Text;
            }

            // A successful result always carries an empty message.
            return new Status(success, success ? string.Empty : message);
        }

        protected override string GetTitle()
        {
            return LanguageManager.GetString(MLExpression.DEPLOYMENT_TYPE);
        }

        private void SetLang()
        {
            labelErrorMessage.Text = LanguageManager.GetString(MLExpression.NO_DEPLOYMENT_TYPES);
            labelApplicationName.Text = LanguageManager.GetString(MLExpression.APPLICATION_NAME) + ":";
            labelLocalizedApplicationDescription.Text = LanguageManager.GetString(MLExpression.LOCAL_APPLICATION_DESCRIPTION);
        }

        private void LoadDeploymentTypes()
        {
            try
            {
                List<AbstractDeploymentConfig> deploymentConfigs = null;

                // On a first visit the variants are read from the package path; when the user
                // comes back to this step, the list validated earlier is reused, so their edits
                // survive.
                if (cache.DeploymentConfigs == null)
                {
                    // ToList reads the reader's sequence once, so the count check and the loop
                    // below work on the same items.
                    deploymentConfigs = DeploymentConfigReader.Read(cacheApplication.PathApplication, ConfigManager, cacheApplication.ProductInfo).ToList();
                }
                else
                {
                    deploymentConfigs = cache.DeploymentConfigs.ToList();
                }

                // Tabs are cleared first so a reload does not stack duplicate pages.
                tabContainer.TabPages.Clear();

                // With zero variants, the tab control stays hidden as the designer set it, and the
                // error label stays visible.
                if (deploymentConfigs.Count > 0)
                {
                    tabContainer.Visible = true;
                    labelErrorMessage.Visible = false;
                    // Next is offered only when at least one variant was found; with none, the
                    // step keeps Back and Cancel and shows the message label instead of the tabs.
                    NextCommands = new List<Cmd> { Cmd.Back, Cmd.Cancel, Cmd.Next };

                    foreach (AbstractDeploymentConfig deploymentConfig in deploymentConfigs)
                    {
                        // Variants with no custom requirements get a clone of each configured
                        // default, so editing one variant's requirements never changes the shared
                        // defaults or another variant.
                        if (deploymentConfig.Requirements.CustomRequirements.Count() == 0)
                        {
                            // Example: with three configured defaults, this variant gets three
                            // independent clones.
                            deploymentConfig.Requirements.CustomRequirements = ConfigManager.CustomRequirements.Select(x => x.Clone()).ToList();
                        }

                        // The display name is both tab key and text; the page just added is the
                        // last one, so two variants with the same display name get a page each.
                        tabContainer.TabPages.Add(deploymentConfig.DisplayName, deploymentConfig.DisplayName);
                        // The page is taken by index rather than by key, because duplicate display
                        // names make key lookup ambiguous.
                        var tabPage = tabContainer.TabPages[tabContainer.TabPages.Count - 1];

                        var deploymentTypeControl = new UserControlDeploymentType(deploymentConfig, ConfigManager.Languages);
                        tabPage.Controls.Add(deploymentTypeControl);
                        // Fill docking makes the editor take the whole tab page.
                        deploymentTypeControl.Dock = DockStyle.Fill;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace. The user sees a fixed
                // text that is not taken from LanguageManager.
                Log.Error(ex.Message);
                MessageBox.Show("Read data from structure failed");
            }
        }

        /// <summary>
        /// Disposes the designer component container, if there is one, before the base control
        /// disposes its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the panel sits at y=75 below the header and is anchored on all sides,
        /// so it grows with the control. The error label and the tab control overlap inside it, and
        /// LoadDeploymentTypes keeps only one of them visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabContainer = new TabControl();
            this.labelErrorMessage = new Label();
            this.labelApplicationName = new Label();
            this.labelLocalizedApplicationDescription = new Label();
            this.labelApplicationNameValue = new Label();
            this.textBoxLocalizedApplicationDescription = new TextBox();
            this.panelDeploymentTypes = new Panel();
            this.panelDeploymentTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabContainer
            // 
            this.tabContainer.Dock = DockStyle.Fill;
            this.tabContainer.Location = new System.Drawing.Point(0, 0);
            this.tabContainer.Name = "tabContainer";
            this.tabContainer.SelectedIndex = 0;
            this.tabContainer.Size = new System.Drawing.Size(607, 451);
            this.tabContainer.TabIndex = 0;
            this.tabContainer.Visible = false;
            // 
            // labelErrorMessage
            // 
            this.labelErrorMessage.AutoSize = true;
            this.labelErrorMessage.Location = new System.Drawing.Point(19, 24);
            this.labelErrorMessage.Name = "labelErrorMessage";
            this.labelErrorMessage.Size = new System.Drawing.Size(154, 13);
            this.labelErrorMessage.TabIndex = 1;
            this.labelErrorMessage.Text = "<No Deployment Types found>";
            // 
            // labelApplicationName
            // 
            this.labelApplicationName.AutoSize = true;
            this.labelApplicationName.Location = new System.Drawing.Point(6, 6);
            this.labelApplicationName.Name = "labelApplicationName";
            this.labelApplicationName.Size = new System.Drawing.Size(71, 13);
            this.labelApplicationName.TabIndex = 2;
            this.labelApplicationName.Text = "<Application>";
            // 
            // labelLocalizedApplicationDescription
            // 
            this.labelLocalizedApplicationDescription.AutoSize = true;
            this.labelLocalizedApplicationDescription.Location = new System.Drawing.Point(6, 32);
            this.labelLocalizedApplicationDescription.Name = "labelLocalizedApplicationDescription";
            this.labelLocalizedApplicationDescription.Size = new System.Drawing.Size(72, 13);
            this.labelLocalizedApplicationDescription.TabIndex = 3;
            this.labelLocalizedApplicationDescription.Text = "<Description>";
            // 
            // labelApplicationNameValue
            // 
            this.labelApplicationNameValue.AutoSize = true;
            this.labelApplicationNameValue.Location = new System.Drawing.Point(145, 6);
            this.labelApplicationNameValue.Name = "labelApplicationNameValue";
            this.labelApplicationNameValue.Size = new System.Drawing.Size(132, 13);
            this.labelApplicationNameValue.TabIndex = 4;
            this.labelApplicationNameValue.Text = "<Application Name Value>";
            // 
            // textBoxLocalizedApplicationDescription
            // 
            this.textBoxLocalizedApplicationDescription.Location = new System.Drawing.Point(145, 29);
            this.textBoxLocalizedApplicationDescription.MaxLength = 2049;
            this.textBoxLocalizedApplicationDescription.Multiline = true;
            this.textBoxLocalizedApplicationDescription.Name = "textBoxLocalizedApplicationDescription";
            this.textBoxLocalizedApplicationDescription.ScrollBars = ScrollBars.Both;
            this.textBoxLocalizedApplicationDescription.Size = new System.Drawing.Size(422, 40);
            this.textBoxLocalizedApplicationDescription.TabIndex = 5;
            // 
            // panelDeploymentTypes
            // 
            this.panelDeploymentTypes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelDeploymentTypes.AutoSize = true;
            this.panelDeploymentTypes.Controls.Add(this.labelErrorMessage);
            this.panelDeploymentTypes.Controls.Add(this.tabContainer);
            this.panelDeploymentTypes.Location = new System.Drawing.Point(0, 75);
            this.panelDeploymentTypes.Name = "panelDeploymentTypes";
            this.panelDeploymentTypes.Size = new System.Drawing.Size(607, 451);
            this.panelDeploymentTypes.TabIndex = 6;
            // 
            // UserControlStepDeploymentType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelDeploymentTypes);
            this.Controls.Add(this.textBoxLocalizedApplicationDescription);
            this.Controls.Add(this.labelApplicationNameValue);
            this.Controls.Add(this.labelLocalizedApplicationDescription);
            this.Controls.Add(this.labelApplicationName);
            this.Name = "UserControlStepDeploymentType";
            this.Size = new System.Drawing.Size(607, 526);
            this.panelDeploymentTypes.ResumeLayout(false);
            this.panelDeploymentTypes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
