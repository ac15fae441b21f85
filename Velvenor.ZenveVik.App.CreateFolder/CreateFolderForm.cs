/*
 * Collects a manufacturer, product name, product version, package version and a list of deployment
 * types for a site picked from the configured SCCM sites. It then asks ApplicationStructureHelper
 * to create the matching folder tree under that site's development directory. Each keystroke is
 * filtered, and each full text is validated; an invalid box is tinted red, so a box's BackColor
 * doubles as its validity flag. InputTextBoxTextChanged and Clear set that flag, and
 * HandleControls reads it to enable Create. Entering a text box rebuilds its autocomplete list
 * from existing folders, narrowed by the fields above it. After creation the site's optional
 * command runs with the product data as environment variables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using log4net;

using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.ProcessExecution;

namespace Velvenor.ZenveVik.App.CreateFolder
{
    public partial class CreateFolderForm : Form
    {
        /// <summary>
        /// Supplies the sites, languages and templates read by every handler below; kept for the
        /// form's lifetime.
        /// </summary>
        private readonly IConfigManager configManager;

        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// InitializeComponent must run first because every later step touches designer controls.
        /// Filling the site list before HandleControls lets the default site's text count towards
        /// enabling Create.
        /// </summary>
        public CreateFolderForm(IConfigManager configManager)
        {
            this.configManager = configManager;

            InitializeComponent();

            this.InitComboboxRootPath();

            // Delete stays off until a list row is selected; see
            // ListViewDeploymentTypesSelectedIndexChanged.
            this.buttonDeleteDeployment.Enabled = false;

            this.HandleControls();
            this.SetLanguage();
        }

        /// <summary>
        /// Replaces the designer's English texts with localized ones; the Create button reuses the
        /// form title expression.
        /// </summary>
        private void SetLanguage()
        {
            this.Text = LanguageManager.GetString(MLExpression.FormCreateFolderText);

            this.labelRootPath.Text = LanguageManager.GetString(MLExpression.FormCreateFolderLabelRootPath);

            this.labelManufacturer.Text = LanguageManager.GetString(MLExpression.FormCreateFolderLabelManufacturer);
            this.labelProductName.Text = LanguageManager.GetString(MLExpression.FormCreateFolderLabelProductName);
            this.labelProductVersion.Text = LanguageManager.GetString(MLExpression.FormCreateFolderLabelVersion);
            this.labelPackageVersion.Text = LanguageManager.GetString(MLExpression.FormCreateFolderLabelPackageVersion);

            this.groupBoxDeploymentTypes.Text = LanguageManager.GetString(MLExpression.FormCreateFolderGroupDeploymentTypes);
            this.columnHeaderLanguage.Text = LanguageManager.GetString(MLExpression.FormCreateFolderColumnHeaderLanguage);
            this.columnHeaderArchitecture.Text = LanguageManager.GetString(MLExpression.FormCreateFolderColumnHeaderArchitecture);
            this.columnHeaderType.Text = LanguageManager.GetString(MLExpression.FormCreateFolderColumnHeaderType);
            this.columnHeaderConfiguration.Text = LanguageManager.GetString(MLExpression.FormCreateFolderColumnHeaderConfiguration);
            this.buttonAddDeployment.Text = LanguageManager.GetString(MLExpression.FormCreateFolderButtonAdd);
            this.buttonDeleteDeployment.Text = LanguageManager.GetString(MLExpression.FormCreateFolderButtonDelete);

            this.buttonCreateFolders.Text = LanguageManager.GetString(MLExpression.FormCreateFolderText);
        }

        /// <summary>
        /// Only display names go into the list, so later lookups match sites by exact DisplayName
        /// and take the first hit. With no sites nothing is selected, the text stays empty and
        /// Create stays disabled.
        /// </summary>
        private void InitComboboxRootPath()
        {
            foreach (var site in configManager.SccmSites)
            {
                this.selectorRootPath.Items.Add(site.DisplayName);
            }

            if (this.selectorRootPath.Items.Count > 0)
            {
                // Select first site as Default
                this.selectorRootPath.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Clearing the boxes raises TextChanged, which colours them by the validator's verdict on
        /// an empty string. Forcing white afterwards keeps empty boxes from showing red whatever
        /// that verdict is.
        /// </summary>
        private void Clear()
        {
            this.textBoxManufacturer.Clear();
            this.textBoxProductName.Clear();
            this.textBoxProductVersion.Clear();
            this.textBoxPackageVersion.Clear();
            this.listViewDeploymentTypes.Items.Clear();
            this.textBoxManufacturer.BackColor = Color.White;
            this.textBoxProductName.BackColor = Color.White;
            this.textBoxProductVersion.BackColor = Color.White;
            this.textBoxPackageVersion.BackColor = Color.White;
        }

        /// <summary>
        /// White BackColor means the text passed InputValidator.IsValidString, so any change to the
        /// highlight colours must keep white as the valid state.
        /// </summary>
        private void HandleControls()
        {
            this.buttonCreateFolders.Enabled = !string.IsNullOrEmpty(this.selectorRootPath.Text) &&
                                              !string.IsNullOrEmpty(this.textBoxManufacturer.Text) &&
                                              this.textBoxManufacturer.BackColor == Color.White &&
                                              !string.IsNullOrEmpty(this.textBoxProductName.Text) &&
                                              this.textBoxProductName.BackColor == Color.White &&
                                              !string.IsNullOrEmpty(this.textBoxProductVersion.Text) &&
                                              this.textBoxProductVersion.BackColor == Color.White &&
                                              !string.IsNullOrEmpty(this.textBoxPackageVersion.Text) &&
                                              this.textBoxPackageVersion.BackColor == Color.White &&
                                              this.listViewDeploymentTypes.Items.Count > 0;
        }

        /// <summary>
        /// Returns the development directory of the first site whose DisplayName equals siteName
        /// exactly; the autocomplete handlers call it inside try blocks.
        /// </summary>
        private string GetDevelopmentDirectoryBySccmSite(string siteName)
        {
            return this.configManager.SccmSites.Where(x => x.DisplayName == siteName).FirstOrDefault().DevelopmentDirectory;
        }

        #region Control events

        private void ListViewDeploymentTypesSelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete is usable only while at least one row is selected.
            this.buttonDeleteDeployment.Enabled = this.listViewDeploymentTypes.SelectedItems.Count > 0;
        }

        /// <summary>
        /// The dialog receives the list view itself and adds rows to it directly, so the item count
        /// is re-checked afterwards.
        /// </summary>
        private void ButtonAddDeploymentClicked(object sender, EventArgs e)
        {
            IEnumerable<string> languages = configManager.Languages;

            var dlAddDeployment = new FormAddDeployment(this.listViewDeploymentTypes, languages);
            dlAddDeployment.ShowDialog();

            this.HandleControls();
        }

        /// <summary>
        /// Selected indices are removed from highest to lowest so each removal leaves the rest in
        /// place. With rows 1 and 3 selected, 3 goes first and then 1; removing 1 first would shift
        /// the old row 3 to index 2.
        /// </summary>
        private void ButtonDeleteDeploymentClicked(object sender, EventArgs e)
        {
            (from ListViewItem item in this.listViewDeploymentTypes.Items where item.Selected
                select item.Index).OrderByDescending(index => index).ToList().ForEach(index => this.listViewDeploymentTypes.Items.RemoveAt(index));
            this.HandleControls();

            // Focus goes to Add so it lands on a button that is still enabled.
            this.buttonAddDeployment.Focus();
        }

        private void ButtonCreateFoldersClicked(object sender, EventArgs e)
        {
            try
            {
                // Matches the combobox text against display names, the same way
                // GetDevelopmentDirectoryBySccmSite does.
                var site = this.configManager.SccmSites.Where(x => x.DisplayName == selectorRootPath.Text).FirstOrDefault();

                var product = new ProductInfo(textBoxManufacturer.Text, textBoxProductName.Text, textBoxProductVersion.Text, textBoxPackageVersion.Text);

                var deploymentTypes = new List<DeploymentTypeInfo>();
                foreach (ListViewItem item in this.listViewDeploymentTypes.Items)
                {
                    // Each row's Tag must carry a DeploymentTypeInfo; any other tag becomes null
                    // through the as cast and is still added.
                    deploymentTypes.Add(item.Tag as DeploymentTypeInfo);
                }

                // Returns the paths of folders created by this call; an empty result means every
                // folder already existed.
                var createdFolders = ApplicationStructureHelper.Create(site.DevelopmentDirectory, product, deploymentTypes, configManager.DocumentationTemplate, configManager.DeployTemplatePhysical, configManager.DeployTemplateVirtual);
                
                if (createdFolders.Count() > 0)
                {
                    var builder = new StringBuilder();
                    builder.AppendLine(LanguageManager.GetString(MLExpression.FormCreateFolderMessageFullList));
                    builder.AppendLine();

                    foreach (var folder in createdFolders)
                    {
                        // Drops the development directory plus one separator character. For
                        // "D:\Dev" (length 6), the first 7 characters "D:\Dev\" go and "Acme\..."
                        // remains.
                        var shortenedName = folder.Remove(0, site.DevelopmentDirectory.Length + 1);
                        builder.AppendLine(shortenedName);
                    }
                                                           
                    // The success list appears only when no command is configured or the command
                    // succeeded; on failure ExecuteCommandIfExists has already shown its own
                    // message.
                    if (this.ExecuteCommandIfExists(site, product))
                    {
                        MessageBox.Show(builder.ToString());
                    }

                }
                else
                {
                    MessageBox.Show(LanguageManager.GetString(MLExpression.FormCreateFolderMessageAllFoldersExisting));
                }

                // Runs after either branch but is skipped when an exception is thrown, so the
                // inputs remain for another try.
                this.Clear();
            }
            catch (Exception ex)
            {
                // The exception message is inserted into the localized error template.
                MessageBox.Show(string.Format(LanguageManager.GetString(MLExpression.FormCreateFolderMessageError), ex.Message));
            }

            
        }

        /// <summary>
        /// Returns true when the site has no command. It returns false only when building the
        /// paths, setting the variables or running the command throws, after logging the error and
        /// showing a message.
        /// </summary>
        private bool ExecuteCommandIfExists(SccmSiteInfo site, ProductInfo productInfo)
        {
            bool success = true;
            
            if (site.CommandAfterFolderCreated != null)
            {
                try
                {
                    // The version folder name comes from productInfo.Join('_'). Source and
                    // destination both end in manufacturer and then this name, under the
                    // development and deployment directories respectively.
                    string currentVersionFolder = productInfo.Join('_');

                    string devFinalPath = Path.Combine(Path.Combine(site.DevelopmentDirectory, productInfo.Manufacturer), currentVersionFolder);

                    string deployFinalPath = Path.Combine(Path.Combine(site.DeploymentDirectory, productInfo.Manufacturer), currentVersionFolder);

                    // The variables are set on this AppEnvironment instance, which is handed to
                    // the executor together with the command.
                    IAppEnvironment appEnv = new AppEnvironment();

                    appEnv.SetEnvironmentVariable(AppEnvVarName.Manufacturer, productInfo.Manufacturer);
                    appEnv.SetEnvironmentVariable(AppEnvVarName.ProductName, productInfo.ProductName);
                    appEnv.SetEnvironmentVariable(AppEnvVarName.Version, productInfo.ProductVersion);
                    appEnv.SetEnvironmentVariable(AppEnvVarName.PackageVersion, productInfo.PackageVersion);
                    appEnv.SetEnvironmentVariable(AppEnvVarName.SourcePath, devFinalPath);
                    appEnv.SetEnvironmentVariable(AppEnvVarName.DestinationPath, deployFinalPath);

                    var executor = new CommandExecutor();
                    executor.ExecuteCustomCommand(site.CommandAfterFolderCreated, appEnv);
                }
                catch (Exception ex)
                {
                    success = false;
                    Log.Error("Error while executing command after folder creation.", ex);
                    MessageBox.Show(LanguageManager.GetString(MLExpression.FormCreateFolderMessageErrorAfterCommand));
                }
            }

            return success;
        }

        private void InputTextBoxTextChanged(object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;
            // Validates the whole text as well as single keys, because text can arrive without a
            // KeyPress, for example by pasting.
            if (InputValidator.IsValidString(box.Text))
            {
                box.BackColor = Color.White;
            }
            else
            {
                box.BackColor = Color.FromArgb(255, 100, 100);
            }

            // Re-evaluates Create after every change since the colour just set is one of its
            // conditions.
            this.HandleControls();
        }

        private void InputTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking the event handled drops the character before the box receives it.
            if (!InputValidator.IsValidChar(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The list is rebuilt each time focus enters, so it follows the currently selected site
        /// and any folders created since. On failure the error is logged and an empty collection
        /// replaces the old suggestions.
        /// </summary>
        private void TextBoxManufacturerEnter(object sender, EventArgs e)
        {
            var collection = new AutoCompleteStringCollection();

            try
            {
                var manufacturers = ApplicationStructureHelper.ListManufacturers(this.GetDevelopmentDirectoryBySccmSite(this.selectorRootPath.Text));
                collection.AddRange(manufacturers.ToArray());
            }
            catch (Exception ex)
            {
                Log.Error("Error on adding Manufacturers to AutoCompleteCollection", ex);
            }

            this.textBoxManufacturer.AutoCompleteCustomSource = collection;
        }

        private void TextBoxProductNameEnter(object sender, EventArgs e)
        {
            var collection = new AutoCompleteStringCollection();

            try
            {
                // Product names are read from the existing structure under the manufacturer typed
                // so far.
                var products = ApplicationStructureHelper.ListProductInfos(this.GetDevelopmentDirectoryBySccmSite(this.selectorRootPath.Text), textBoxManufacturer.Text).Select(x => x.ProductName);
                collection.AddRange(products.ToArray());
            }
            catch (Exception ex)
            {
                Log.Error("Error on adding Products to AutoCompleteCollection", ex);
            }

            this.textBoxProductName.AutoCompleteCustomSource = collection;
        }

        private void TextBoxProductVersionEnter(object sender, EventArgs e)
        {
            var collection = new AutoCompleteStringCollection();

            try
            {
                // Keeps only entries whose product name matches the typed one, ignoring case under
                // the current culture.
                var versions = ApplicationStructureHelper.ListProductInfos(this.GetDevelopmentDirectoryBySccmSite(this.selectorRootPath.Text), textBoxManufacturer.Text).Where(x => x.ProductName.Equals(textBoxProductName.Text, StringComparison.CurrentCultureIgnoreCase)).Select(x => x.ProductVersion);
                collection.AddRange(versions.ToArray());
            }
            catch (Exception ex)
            {
                Log.Error("Error on adding Versions to AutoCompleteCollection", ex);
            }

            this.textBoxProductVersion.AutoCompleteCustomSource = collection;
        }

        private void TextBoxPackageVersionEnter(object sender, EventArgs e)
        {
            var collection = new AutoCompleteStringCollection();

            try
            {
                // Narrows by both product name and product version, each compared
                // case-insensitively, and offers the package versions left.
                var packageVersions = ApplicationStructureHelper.ListProductInfos(this.GetDevelopmentDirectoryBySccmSite(this.selectorRootPath.Text), textBoxManufacturer.Text).Where(x => x.ProductName.Equals(textBoxProductName.Text, StringComparison.CurrentCultureIgnoreCase) && x.ProductVersion.Equals(textBoxProductVersion.Text, StringComparison.CurrentCultureIgnoreCase)).Select(x => x.PackageVersion);
                collection.AddRange(packageVersions.ToArray());
            }
            catch (Exception ex)
            {
                Log.Error("Error on adding PackageVersions to AutoCompleteCollection", ex);
            }

            this.textBoxPackageVersion.AutoCompleteCustomSource = collection;
        }

        #endregion
    }
}
