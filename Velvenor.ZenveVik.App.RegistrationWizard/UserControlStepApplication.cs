namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using log4net;
    using Velvenor.ZenveVik.App.Common;
    using Velvenor.ZenveVik.App.Sccm;

    using MethodBase = System.Reflection.MethodBase;

    /// <summary>
    /// Represents a user control to get application path from user.
    /// </summary>
    internal class UserControlStepApplication : UserControlDefault
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private CacheSccmSite cacheSccmSite;
        private CacheApplication cacheApplication;

        private string previousManufacturer = string.Empty;
        private string previousProductName = string.Empty;
        private string previousProductVersion = string.Empty;

        /// <summary>
        /// This is set after InitData in the constructor and is read only in DoValidate.
        /// </summary>
        private readonly bool skipSccmValidation;

        private System.Windows.Forms.TextBox textBoxPathApplication;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Label labelPackageVersion;
        private System.Windows.Forms.Label labelProductVersion;
        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.Label labelManufacturer;
        private System.Windows.Forms.Label labelApplicationPath;
        private System.Windows.Forms.ComboBox cbxManufacturer;
        private System.Windows.Forms.ComboBox cbxProductName;
        private System.Windows.Forms.ComboBox cbxProductVersion;
        private System.Windows.Forms.ComboBox cbxPackageVersion;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserControlStepApplication"/> class.
        /// </summary>
        /// <param name="stepType">The type of the step.</param>
        /// <param name="configManager">The configuration manager.</param>
        /// <param name="cacheManager">The cache manager.</param>
        /// <param name="sccmProxy">The proxy to communicate with SCCM.</param>
        /// <param name="skipSccmValidation">If <b>true</b>, SCCM validations will be skipped.</param>
        public UserControlStepApplication(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy, bool skipSccmValidation)
            : base(stepType, configManager, cacheManager, sccmProxy, new[] { Cmd.Next, Cmd.Cancel, Cmd.Back })
        {
            this.InitializeComponent();
            this.SetLanguage();

            // Get caches.
            this.cacheApplication = cacheManager.GetCache(CacheType.StepApplication) as CacheApplication;
            this.cacheSccmSite = cacheManager.GetCache(CacheType.StepSccmSite) as CacheSccmSite;

            // Initialize UI.
            this.textBoxPathApplication.Text = this.cacheApplication.PathApplication;
            // The cached path from an earlier visit to this step, for example after "back",
            // restores the combo boxes.
            this.InitData(this.textBoxPathApplication.Text);

            this.skipSccmValidation = skipSccmValidation;
        }

        /// <summary>
        /// Validate the application path and application details.
        /// There must no application with same name.
        /// </summary>
        /// <returns>A status indicates success or failure.</returns>
        public override Status DoValidate()
        {
            // Any exception, including one from the SCCM query, is reported to the user as an
            // invalid path.
            try
            {
                // Create product info using selected details.
                ProductInfo productInfo = new ProductInfo(cbxManufacturer.Text, cbxProductName.Text, cbxProductVersion.Text, cbxPackageVersion.Text);
                string pathApplication = this.textBoxPathApplication.Text;

                // When validation is skipped, the name is never checked against SCCM and the
                // selection is cached as it is.
                if (!this.skipSccmValidation && this.SccmProxy.IsApplicationNameExisting(productInfo.DisplayName))
                {
                    return new Status(false, LanguageManager.GetString(MLExpression.App_Registration_Wizard_Application_AppExists));
                }

                // Another package than the cached one: the deployment type and supersedence steps
                // must not reuse what they cached for the old one.
                if (this.cacheApplication.PathApplication != pathApplication)
                {
                    this.CacheManager.GetCache(CacheType.StepDeploymentType).Clear();
                    this.CacheManager.GetCache(CacheType.StepSupersedence).Clear();
                }

                // Cache application.
                this.cacheApplication.ProductInfo = productInfo;
                this.cacheApplication.PathApplication = pathApplication;

                return new Status(true);
            }
            catch (Exception ex)
            {
                Log.Warn("Invalid application path.");
                Log.Debug(string.Empty, ex);
                return new Status(false, LanguageManager.GetString(MLExpression.App_Registration_Wizard_Application_InvalidPath));
            }
        }

        /// <summary>
        /// Gets the translated title for this step.
        /// </summary>
        /// <returns>The title.</returns>
        protected override string GetTitle()
        {
            return LanguageManager.GetString(MLExpression.Registration_WizardContol_Application);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void SetLanguage()
        {
            this.labelApplicationPath.Text = LanguageManager.GetString(MLExpression.Registration_Wizard_Application_Path);
            this.labelManufacturer.Text = LanguageManager.GetString(MLExpression.Registration_Wizard_Application_Manufacturer);
            this.labelProductName.Text = LanguageManager.GetString(MLExpression.Registration_Wizard_Application_ProductName);
            this.labelProductVersion.Text = LanguageManager.GetString(MLExpression.Registration_Wizard_Application_ProductVersion);
            this.labelPackageVersion.Text = LanguageManager.GetString(MLExpression.Registration_Wizard_Application_PackageVersion);
        }

        private void ButtonBrowseClicked(object sender, EventArgs e)
        {
            // The dialog starts at the development directory unless a path was already chosen.
            string initalDirectory = this.cacheSccmSite.SccmSite.DevelopmentDirectory;

            // If the text box contains a path,
            // then the dialog starts at that directory.
            if (!string.IsNullOrEmpty(this.textBoxPathApplication.Text))
            {
                initalDirectory = this.textBoxPathApplication.Text;
            }

            // The browse dialog starts always in selected (in case of "back")
            // or at the dev directory.
            this.folderBrowserDialog.SelectedPath = initalDirectory;

            // Show the browser dialog and get the result from user.
            DialogResult result = this.folderBrowserDialog.ShowDialog(this);

            // If the user selected a directory.
            if (result == DialogResult.OK)
            {
                this.textBoxPathApplication.Text = this.folderBrowserDialog.SelectedPath;
                // Choosing a folder discards the current combo selections and refills them from
                // the new folder name.
                this.InitData(this.textBoxPathApplication.Text);
            }
        }

        /// <summary>
        /// Sets the combo boxes from the name of the application directory.
        /// </summary>
        /// <param name="path">The directory of the application.</param>
        private void InitData(string path)
        {
            // Init ComboBoxes.
            this.cbxManufacturer.Items.Clear();
            this.cbxProductName.Items.Clear();
            this.cbxProductVersion.Items.Clear();
            this.cbxPackageVersion.Items.Clear();
            // The previous values are reset so the change handlers run their reload even when the
            // parsed folder has the same manufacturer, product or version as before.
            this.previousManufacturer = string.Empty;
            this.previousProductName = string.Empty;
            this.previousProductVersion = string.Empty;

            try
            {
                // After this block the text box holds the path that SetApplicationPath rebuilt
                // from the combo boxes, not the folder that was passed in.
                DirectoryInfo di = new DirectoryInfo(path);
                // The folder name is split on '_' into manufacturer, product name, product version
                // and package version. If it cannot be parsed or the path is invalid, the error is
                // only logged and the lists stay empty.
                ProductInfo productInfo = ProductInfo.Parse(di.Name, '_', di.CreationTimeUtc);

                this.cbxManufacturer.Items.Add(productInfo.Manufacturer);
                // Setting the index fires SelectedManufacturerChanged. That handler loads the
                // product names from the development share and selects the first one, which in
                // turn fills the version lists. The FindStringExact calls below depend on this
                // cascade having filled each list first, so the order of these assignments must
                // stay as it is.
                this.cbxManufacturer.SelectedIndex = 0;
                // If a parsed part is not found under the share, FindStringExact returns -1 and
                // the box is left without a selection.
                this.cbxProductName.SelectedIndex = this.cbxProductName.FindStringExact(productInfo.ProductName);
                this.cbxProductVersion.SelectedIndex = this.cbxProductVersion.FindStringExact(productInfo.ProductVersion);
                this.cbxPackageVersion.SelectedIndex = this.cbxPackageVersion.FindStringExact(productInfo.PackageVersion);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
        }

        private void ManufacturerDropedDown(object sender, EventArgs e)
        {
            // The list is reloaded each time it opens so it shows the current contents of the
            // share. The typed or selected text is saved first because reloading clears the items.
            string selectedManufacturer = this.cbxManufacturer.Text;

            // Re-load data.
            this.LoadManufacturers();

            // Select the accordant manufacturer.
            if (this.cbxManufacturer.Items.Count > 0)
            {
                int index = this.cbxManufacturer.FindStringExact(selectedManufacturer);
                // If the earlier value no longer exists, the index is -1 and the selection is
                // cleared. Setting the index fires SelectedIndexChanged, and the previous-value
                // check in that handler stops a reload when the text has not changed.
                this.cbxManufacturer.SelectedIndex = index;
            }
        }

        private void ProductNameDropedDown(object sender, EventArgs e)
        {
            string selectedProduct = this.cbxProductName.Text;

            // Re-load data.
            this.LoadProductNames(this.cbxManufacturer.Text);

            // Select the accordant product name.
            if (this.cbxProductName.Items.Count > 0)
            {
                int index = this.cbxProductName.FindStringExact(selectedProduct);
                this.cbxProductName.SelectedIndex = index;
            }
        }

        private void ProductVersionDropedDown(object sender, EventArgs e)
        {
            string selectedProductVersion = this.cbxProductVersion.Text;

            // Re-load data.
            this.LoadProductVersions(this.cbxManufacturer.Text, this.cbxProductName.Text);

            // Select the accordant product version.
            if (this.cbxProductVersion.Items.Count > 0)
            {
                int index = this.cbxProductVersion.FindStringExact(selectedProductVersion);
                this.cbxProductVersion.SelectedIndex = index;
            }
        }

        private void PackageVersionDropedDown(object sender, EventArgs e)
        {
            string selectedPackageVersion = this.cbxPackageVersion.Text;

            // Re-load data.
            this.LoadPackageVersions(this.cbxManufacturer.Text, this.cbxProductName.Text, this.cbxProductVersion.Text);

            // Select the accordant package version.
            if (this.cbxPackageVersion.Items.Count > 0)
            {
                int index = this.cbxPackageVersion.FindStringExact(selectedPackageVersion);
                this.cbxPackageVersion.SelectedIndex = index;
            }
        }

        private void LoadManufacturers()
        {
            // Stays null if listing fails, so the box is cleared and left empty instead of the
            // error being passed on.
            IEnumerable<string> manufacturers = null;

            try
            {
                // Get manufacturers and sort them by name.
                manufacturers = ApplicationStructureHelper
                    .ListManufacturers(this.cacheSccmSite.SccmSite.DevelopmentDirectory)
                    .OrderBy(x => x);
            }
            catch (Exception ex)
            {
                Log.Warn("Listing manufacturers failed.");
                Log.Debug(string.Empty, ex);
            }

            // Clear and add items.
            this.cbxManufacturer.Items.Clear();
            if (manufacturers != null)
            {
                foreach (String manufacturer in manufacturers)
                {
                    this.cbxManufacturer.Items.Add(manufacturer);
                }
            }
        }

        private void LoadProductNames(string manufacturer)
        {
            this.cbxProductName.Items.Clear();

            // If there is a selected manufacturer.
            if (!string.IsNullOrEmpty(manufacturer))
            {
                IEnumerable<ProductInfo> productInfos = null;

                try
                {
                    productInfos = ApplicationStructureHelper.ListProductInfos(this.cacheSccmSite.SccmSite.DevelopmentDirectory, manufacturer);
                }
                catch (Exception ex)
                {
                    Log.Warn("Reading products from application structure failed.");
                    Log.Debug(string.Empty, ex);
                }

                // Select the distinct product names.
                if (productInfos != null)
                {
                    // Product names are compared without regard to case, so "Tool" and "TOOL"
                    // become one entry. The first one seen is the spelling that is kept.
                    IEnumerable<string> productNames = productInfos.Select(x => x.ProductName)
                        .Distinct(StringComparer.InvariantCultureIgnoreCase).OrderBy(x => x);
                    foreach (String productName in productNames)
                    {
                        this.cbxProductName.Items.Add(productName);
                    }
                }
            }
        }

        private void LoadProductVersions(string manufacturer, string productName)
        {
            this.cbxProductVersion.Items.Clear();

            // If there is a selected manufacturer and product name.
            if (!string.IsNullOrEmpty(manufacturer))
            {
                if (!string.IsNullOrEmpty(productName))
                {
                    IEnumerable<ProductInfo> productInfos = null;

                    try
                    {
                        productInfos = ApplicationStructureHelper.ListProductInfos(this.cacheSccmSite.SccmSite.DevelopmentDirectory, manufacturer);
                    }
                    catch (Exception ex)
                    {
                        Log.Warn("Listing products failed.");
                        Log.Debug(string.Empty, ex);
                    }

                    // Versions are ordered by folder creation time, newest first, not
                    // alphabetically. This makes index 0, which the change handlers select, the
                    // most recently created version.
                    if (productInfos != null)
                    {
                        // Select the distinct and sorted (data) product versions which match with the other details.
                        IEnumerable<string> productVersions = productInfos.OrderByDescending(x => x.CreationTimeUtc)
                            .Where(x => x.ProductName.Equals(productName, StringComparison.InvariantCultureIgnoreCase))
                            .Select(x => x.ProductVersion).Distinct(StringComparer.InvariantCultureIgnoreCase);
                        foreach (String productVersion in productVersions)
                        {
                            this.cbxProductVersion.Items.Add(productVersion);
                        }
                    }
                }
            }
        }

        private void LoadPackageVersions(string manufacturer, string productName, string productVersion)
        {
            this.cbxPackageVersion.Items.Clear();

            // If there is a selected manufacturer, product name and product version.
            if (!string.IsNullOrEmpty(manufacturer))
            {
                if (!string.IsNullOrEmpty(productName))
                {
                    if (!string.IsNullOrEmpty(productVersion))
                    {
                        IEnumerable<ProductInfo> productInfos = null;

                        try
                        {
                            productInfos = ApplicationStructureHelper.ListProductInfos(this.cacheSccmSite.SccmSite.DevelopmentDirectory, manufacturer);
                        }
                        catch (Exception ex)
                        {
                            Log.Warn("Listing products failed.");
                            Log.Debug(string.Empty, ex);
                        }

                        // Package versions follow the same newest-first order, so index 0 is the
                        // latest package of the selected product version.
                        if (productInfos != null)
                        {
                            //Select the distinct and sorted (data) package versions which match with the other details.
                            IEnumerable<string> packageVersions = productInfos.OrderByDescending(x => x.CreationTimeUtc)
                                                                    .Where(x => x.ProductName.Equals(productName, StringComparison.InvariantCultureIgnoreCase)
                                                                        && x.ProductVersion.Equals(productVersion, StringComparison.InvariantCultureIgnoreCase))
                                                                    .Select(x => x.PackageVersion)
                                                                    .Distinct(StringComparer.InvariantCultureIgnoreCase);
                            foreach (String packageVersion in packageVersions)
                            {
                                this.cbxPackageVersion.Items.Add(packageVersion);
                            }
                        }
                    }
                }
            }
        }

        private void SelectedManufacturerChanged(object sender, EventArgs e)
        {
            // The combo box is assumed to be the sender, because this handler is only wired to
            // cbxManufacturer.
            ComboBox comboBox = sender as ComboBox;

            // It's necessary to check if the manufacturer has been changed,
            // because opening (with changed product name) the dropdown-list
            // also fires "selectindexchanged".
            if (!this.previousManufacturer.Equals(comboBox.Text))
            {
                this.LoadProductNames(comboBox.Text);
                if (this.cbxProductName.Items.Count > 0)
                {
                    // Selecting the first product name fires SelectedProductNameChanged, which
                    // then fills and selects the product versions in the same way.
                    this.cbxProductName.SelectedIndex = 0;
                }

                // This runs after the dependent boxes have been filled, so the path reflects the
                // whole chain of selections.
                this.SetApplicationPath();

                // The value is stored only after the reload, so a selection that ends up with the
                // same text does not trigger another reload.
                this.previousManufacturer = comboBox.Text;
            }
        }

        private void SelectedProductNameChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (!this.previousProductName.Equals(comboBox.Text))
            {
                this.LoadProductVersions(this.cbxManufacturer.Text, comboBox.Text);
                if (this.cbxProductVersion.Items.Count > 0)
                {
                    this.cbxProductVersion.SelectedIndex = 0;
                }

                this.SetApplicationPath();

                this.previousProductName = comboBox.Text;
            }
        }

        private void SelectedProductVersionChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (!this.previousProductVersion.Equals(comboBox.Text))
            {
                this.LoadPackageVersions(this.cbxManufacturer.Text, this.cbxProductName.Text, comboBox.Text);
                if (this.cbxPackageVersion.Items.Count > 0)
                {
                    this.cbxPackageVersion.SelectedIndex = 0;
                }

                this.SetApplicationPath();

                this.previousProductVersion = comboBox.Text;
            }
        }

        private void SelectedPackageVersionChanged(object sender, EventArgs e)
        {
            // The package version is the last level and has nothing below it to reload, so only
            // the path is rebuilt. The path is formed as development directory, then manufacturer,
            // then all four parts joined by '_'. For example, "D:\Dev" with Acme, Tool, 1.0 and 01
            // gives "D:\Dev\Acme\Acme_Tool_1.0_01". Empty parts still add their separators.
            this.SetApplicationPath();
        }

        /// <summary>
        /// This set the application path by combining
        /// dev and manufacturer directory and the application directory.
        /// </summary>
        private void SetApplicationPath()
        {
            // Create the application directory.
            string applicationDir =
                $"{cbxManufacturer.Text}_{cbxProductName.Text}_{cbxProductVersion.Text}_{cbxPackageVersion.Text}";

            // Set the textbox.
            this.textBoxPathApplication.Text = Path.Combine(this.cacheSccmSite.SccmSite.DevelopmentDirectory,
                Path.Combine(this.cbxManufacturer.Text, applicationDir));
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxPathApplication = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.labelPackageVersion = new System.Windows.Forms.Label();
            this.labelProductVersion = new System.Windows.Forms.Label();
            this.labelProductName = new System.Windows.Forms.Label();
            this.labelManufacturer = new System.Windows.Forms.Label();
            this.labelApplicationPath = new System.Windows.Forms.Label();
            this.cbxManufacturer = new System.Windows.Forms.ComboBox();
            this.cbxProductName = new System.Windows.Forms.ComboBox();
            this.cbxProductVersion = new System.Windows.Forms.ComboBox();
            this.cbxPackageVersion = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // textBoxPathApplication
            // 
            this.textBoxPathApplication.Location = new System.Drawing.Point(103, 31);
            this.textBoxPathApplication.Name = "textBoxPathApplication";
            this.textBoxPathApplication.ReadOnly = true;
            this.textBoxPathApplication.Size = new System.Drawing.Size(422, 20);
            this.textBoxPathApplication.TabIndex = 0;
            this.textBoxPathApplication.TabStop = false;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(531, 29);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(33, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.ButtonBrowseClicked);
            // 
            // labelPackageVersion
            // 
            this.labelPackageVersion.AutoSize = true;
            this.labelPackageVersion.Location = new System.Drawing.Point(10, 152);
            this.labelPackageVersion.Name = "labelPackageVersion";
            this.labelPackageVersion.Size = new System.Drawing.Size(91, 13);
            this.labelPackageVersion.TabIndex = 6;
            this.labelPackageVersion.Text = "Package Version:";
            // 
            // labelProductVersion
            // 
            this.labelProductVersion.AutoSize = true;
            this.labelProductVersion.Location = new System.Drawing.Point(10, 126);
            this.labelProductVersion.Name = "labelProductVersion";
            this.labelProductVersion.Size = new System.Drawing.Size(85, 13);
            this.labelProductVersion.TabIndex = 7;
            this.labelProductVersion.Text = "Product Version:";
            // 
            // labelProductName
            // 
            this.labelProductName.AutoSize = true;
            this.labelProductName.Location = new System.Drawing.Point(10, 100);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(78, 13);
            this.labelProductName.TabIndex = 8;
            this.labelProductName.Text = "Product Name:";
            // 
            // labelManufacturer
            // 
            this.labelManufacturer.AutoSize = true;
            this.labelManufacturer.Location = new System.Drawing.Point(10, 74);
            this.labelManufacturer.Name = "labelManufacturer";
            this.labelManufacturer.Size = new System.Drawing.Size(73, 13);
            this.labelManufacturer.TabIndex = 9;
            this.labelManufacturer.Text = "Manufacturer:";
            // 
            // labelApplicationPath
            // 
            this.labelApplicationPath.AutoSize = true;
            this.labelApplicationPath.Location = new System.Drawing.Point(10, 34);
            this.labelApplicationPath.Name = "labelApplicationPath";
            this.labelApplicationPath.Size = new System.Drawing.Size(87, 13);
            this.labelApplicationPath.TabIndex = 10;
            this.labelApplicationPath.Text = "Application Path:";
            // 
            // cbxManufacturer
            // 
            this.cbxManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxManufacturer.FormattingEnabled = true;
            this.cbxManufacturer.Location = new System.Drawing.Point(103, 71);
            this.cbxManufacturer.Name = "cbxManufacturer";
            this.cbxManufacturer.Size = new System.Drawing.Size(207, 21);
            this.cbxManufacturer.TabIndex = 11;
            this.cbxManufacturer.DropDown += new System.EventHandler(this.ManufacturerDropedDown);
            this.cbxManufacturer.SelectedIndexChanged += new System.EventHandler(this.SelectedManufacturerChanged);
            // 
            // cbxProductName
            // 
            this.cbxProductName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxProductName.FormattingEnabled = true;
            this.cbxProductName.Location = new System.Drawing.Point(103, 97);
            this.cbxProductName.Name = "cbxProductName";
            this.cbxProductName.Size = new System.Drawing.Size(207, 21);
            this.cbxProductName.TabIndex = 12;
            this.cbxProductName.DropDown += new System.EventHandler(this.ProductNameDropedDown);
            this.cbxProductName.SelectedIndexChanged += new System.EventHandler(this.SelectedProductNameChanged);
            // 
            // cbxProductVersion
            // 
            this.cbxProductVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxProductVersion.FormattingEnabled = true;
            this.cbxProductVersion.Location = new System.Drawing.Point(103, 123);
            this.cbxProductVersion.Name = "cbxProductVersion";
            this.cbxProductVersion.Size = new System.Drawing.Size(207, 21);
            this.cbxProductVersion.TabIndex = 13;
            this.cbxProductVersion.DropDown += new System.EventHandler(this.ProductVersionDropedDown);
            this.cbxProductVersion.SelectedIndexChanged += new System.EventHandler(this.SelectedProductVersionChanged);
            // 
            // cbxPackageVersion
            // 
            this.cbxPackageVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPackageVersion.FormattingEnabled = true;
            this.cbxPackageVersion.Location = new System.Drawing.Point(103, 149);
            this.cbxPackageVersion.Name = "cbxPackageVersion";
            this.cbxPackageVersion.Size = new System.Drawing.Size(207, 21);
            this.cbxPackageVersion.TabIndex = 14;
            this.cbxPackageVersion.DropDown += new System.EventHandler(this.PackageVersionDropedDown);
            this.cbxPackageVersion.SelectedIndexChanged += new System.EventHandler(this.SelectedPackageVersionChanged);
            // 
            // UserControlStepApplication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbxPackageVersion);
            this.Controls.Add(this.cbxProductVersion);
            this.Controls.Add(this.cbxProductName);
            this.Controls.Add(this.cbxManufacturer);
            this.Controls.Add(this.labelApplicationPath);
            this.Controls.Add(this.labelManufacturer);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.labelProductVersion);
            this.Controls.Add(this.labelPackageVersion);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxPathApplication);
            this.Name = "UserControlStepApplication";
            this.Size = new System.Drawing.Size(585, 373);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
