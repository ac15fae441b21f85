/*
 * This wizard step works out which launcher version will be registered next for a chosen site.
 * Selecting a site or a source runs LoadInformation. It finds the newest registration in the
 * site's deployment directory. It takes the available version either from a download at a
 * configured address or from the file name of a browsed zip. It shows both on labels, then derives
 * the target version. Only when that works does it fill the launcher registration cache and offer
 * Next. The handlers share the fields below, and DoValidate reads only the Tag of the
 * available-version label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using log4net;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.ProcessExecution;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    internal class UserControlLauncherVersion : UserControlDefault
    {
        /// <summary>
        /// Site whose deployment directory is searched for registrations; null until a site is
        /// selected, and also passed to the description provider and written to the cache.
        /// </summary>
        private SccmSiteInfo sccmSiteInfo;

        /// <summary>
        /// True once an online read has returned parsed data; GetAvailableProductVersionFromFile
        /// clears it again.
        /// </summary>
        private bool readAvailableProductVersionSucceeded;
        /// <summary>
        /// Result of the last read from either source; a null value means no available version and
        /// keeps Next withheld.
        /// </summary>
        private AvailableProductVersion availableProductVersion;

        /// <summary>
        /// Becomes true the first time any site yields a registration during the life of this
        /// control.
        /// </summary>
        private bool isRegisteredProductVersionExisting;
        /// <summary>
        /// Newest registration for the current site, or null when there is none or the lookup
        /// failed.
        /// </summary>
        private ProductInfo registeredProductVersion;

        /// <summary>
        /// Supplies the LocalizedDescription of every target ProductInfo built here.
        /// </summary>
        private readonly ILocalizedDescriptionProvider localizedDescriptionProvider;

        /// <summary>
        /// Rebuilt from the proxy text boxes on every load; a null value leaves the web request
        /// with its default proxy setting.
        /// </summary>
        private IWebProxy proxy;

        /// <summary>
        /// Decides in LoadInformation whether the available version comes from the download or from
        /// a browsed zip.
        /// </summary>
        private LauncherSource selectedSource;


        /// <summary>
        /// IsLocalPath is true for a browsed zip and false for the path taken from the downloaded
        /// data; path and flag both go to the cache.
        /// </summary>
        private class AvailableProductVersion
        {
            public string ProductVersion { get; set; }
            public string ProductSourcePath { get; set; }
            public bool IsLocalPath { get; set; }
        }

        /// <summary>
        /// Wraps a configured site so the combo box can list it by display name while keeping the
        /// site object for the handler.
        /// </summary>
        private class SccmSiteComboBoxItem
        {
            public SccmSiteInfo SccmSiteInfo { get; set; }

            /// <summary>
            /// An item without a site shows as an empty entry rather than failing.
            /// </summary>
            public override string ToString()
            {
                if (SccmSiteInfo != null)
                {
                    return SccmSiteInfo.DisplayName;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Pairs a source value with its localized caption, so the handler reads the source from
        /// the item and not from its index.
        /// </summary>
        private class LauncherSourceComboBoxItem
        {
            public LauncherSource LauncherSource { get; set; }
            public string DisplayName { get; set; }

            public override string ToString()
            {
                // The combo box shows this caption as the item's text.
                return this.DisplayName;
            }
        }

        /// <summary>
        /// LoadLauncherSourceComboBox adds Online first, which makes it the preselected entry.
        /// </summary>
        private enum LauncherSource
        {
            Online,
            FileSystem
        }

        #region ** controls **
        private ComboBox cbxSccmSite;

        private Label labelSccmSite;
        private Label labelRegisteredProductVersion;
        private Label labelAvailableProductVersion;

        private Label labelRegisteredProductVersionValue;
        private Label labelAvailableProductVersionValue;
        private Label labelTargetProductVersionValue;
        private Label labelTargetProductVersion;

        private Label labelProxyServer;
        private TextBox txbProxyServer;
        private TextBox txbProxyUser;
        private Label labelProxyUser;
        private Label labelProxyPassword;
        private TextBox txbProxyPassword;

        /// <summary>
        /// Sits on the proxy panel, so it can only be reached after a web failure has shown that
        /// panel.
        /// </summary>
        private Button btnRetry;

        private Button btnBrowseZip;
        private Label labelLauncherSetup;
        /// <summary>
        /// Its filter is set again on each browse click, limiting the choice to zip files.
        /// </summary>
        private OpenFileDialog openFileDialog;
        /// <summary>
        /// Read-only; it only echoes the chosen file, and parsing works on the dialog's file name.
        /// </summary>
        private TextBox txbLauncherSetupZip;
        private Label lineZip;

        private Label labelProxy;
        private Label lineProxy;
        private Label labelZip;
        /// <summary>
        /// Shares its location with panelProxy; the source handler shows this panel only for the
        /// file-system source.
        /// </summary>
        private Panel panelZip;
        private Panel panelProxy;

        private Label labelSource;
        private ComboBox cbxDataSource;
        private Panel panelVersionInfo;
        private Label labelVersionInfo;
        private Label lineVersionInfo;

        private IContainer components = null;

        #endregion

        /// <summary>
        /// Failures are logged as a short warning, with the exception attached at debug level.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region ** constructors and destructors **

        public UserControlLauncherVersion(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy, ILocalizedDescriptionProvider localizedDescriptionProvider)
            : base(stepType, configManager, cacheManager, sccmProxy)
        {
            // Stored before InitializeComponent and SetLanguage so it is ready for later target
            // calculations.
            this.localizedDescriptionProvider = localizedDescriptionProvider;
            // SetLanguage must follow InitializeComponent, since the labels it fills are created
            // there.
            this.InitializeComponent(); // NOSONAR
            // Starts with the online source to match index 0 of the source box.
            this.selectedSource = LauncherSource.Online;
            this.SetLanguage();
            // These assignments match the field defaults; nothing is loaded until Init is called.
            this.readAvailableProductVersionSucceeded = false;
            this.availableProductVersion = null;

            this.isRegisteredProductVersionExisting = false;
            this.registeredProductVersion = null;

            this.proxy = null;
        }
        #endregion

        #region ** properties **
        /// <summary>
        /// Both are read from configuration on each access: to filter registrations by manufacturer
        /// and name, and to name a target when no registration exists.
        /// </summary>
        private string LauncherManufacturer => ConfigManager.LauncherRegistrationConfiguration.LauncherManufacturer;
        private string LauncherProductName => ConfigManager.LauncherRegistrationConfiguration.LauncherProductName;
        #endregion

        #region ** public methods **
        /// <summary>
        /// Sites must be loaded before the source box, because selecting the first source triggers
        /// a second load that needs the chosen site.
        /// </summary>
        public override void Init()
        {
            this.LoadSccmSiteComboBox();
            this.LoadLauncherSourceComboBox();
        }

        /// <summary>
        /// The Tag is set by ShowAvailableProductVersion only on success, so a null Tag means no
        /// usable available version.
        /// </summary>
        public override Status DoValidate()
        {
            AvailableProductVersion available = labelAvailableProductVersionValue.Tag as AvailableProductVersion;
            Status status = new Status(true);
            if (available == null)
            {
                status = new Status(false, LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_VERSION_NOT_AVAILBLE));
            }
            return status;
        }

        /// <summary>
        /// The localized title is a format string, and the product name fills its first
        /// placeholder.
        /// </summary>
        protected override string GetTitle()
        {
            return string.Format(LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_TITLE), ConfigManager.LauncherRegistrationConfiguration.LauncherProductName);
        }
        #endregion

        #region ** protected methods **

        #endregion

        #region ** private methods **


        /// <summary>
        /// Replaces the designer's bracketed placeholder texts with localized strings; controls not
        /// set here, such as the browse button's "...", keep their designer text.
        /// </summary>
        private void SetLanguage()
        {
            this.labelSccmSite.Text = LanguageManager.GetString(MLExpression.UC_COMMON_SCCM_SITE);
            this.labelRegisteredProductVersion.Text = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_REGISTERED_VERSION);
            this.labelAvailableProductVersion.Text = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_AVAILABLE_VERSION);
            this.labelTargetProductVersion.Text = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_TARGET_VERSION);
            this.labelProxyServer.Text = LanguageManager.GetString(MLExpression.UC_COMMON_PROXY_SERVER);
            this.labelProxyUser.Text = LanguageManager.GetString(MLExpression.UC_COMMON_PROXY_USER);
            this.labelProxyPassword.Text = LanguageManager.GetString(MLExpression.UC_COMMON_PROXY_PASSWORD);
            this.btnRetry.Text = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_BUTTON_RETRY);
            this.labelLauncherSetup.Text = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_LAUNCHER_SETUP);
            this.labelZip.Text = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_ZIP_LABEL);
            this.labelProxy.Text = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_PROXY_LABEL);
            this.labelVersionInfo.Text = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_VERSION_INFO_LABEL);
            this.labelSource.Text = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_SOURCE);
        }

        /// <summary>
        /// Setting SelectedIndex raises SelectedSccmSiteChanged, which already loads the
        /// information for the first site. With no sites configured, nothing is selected and
        /// sccmSiteInfo stays null.
        /// </summary>
        private void LoadSccmSiteComboBox()
        {
            // Each item holds the configured site object itself, so the selection handler stores
            // that same instance in sccmSiteInfo.
            foreach (var sccmSite in this.ConfigManager.SccmSites)
            {
                SccmSiteComboBoxItem item = new SccmSiteComboBoxItem()
                {
                    SccmSiteInfo = sccmSite
                };
                this.cbxSccmSite.Items.Add(item);
            }

            if (this.cbxSccmSite.Items.Count > 0)
            {
                // At this point the source box is still empty, so the load that this triggers uses
                // the Online default from the constructor.
                this.cbxSccmSite.SelectedIndex = 0;
                // This stores the same first site again that the selection handler has just
                // stored.
                this.sccmSiteInfo = this.ConfigManager.SccmSites.First();
            }
        }

        private void LoadLauncherSourceComboBox()
        {
            // Display texts come from the language manager, while the handler relies only on the
            // LauncherSource value in each item.
            this.cbxDataSource.Items.Add(new LauncherSourceComboBoxItem() { LauncherSource = LauncherSource.Online, DisplayName = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_SOURCE_ONLINE) });
            this.cbxDataSource.Items.Add(new LauncherSourceComboBoxItem() { LauncherSource = LauncherSource.FileSystem, DisplayName = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_SOURCE_MANUALLY) });
            // Raises SelectedLauncherSourceChanged, which reloads and sets panel visibility; a
            // download that succeeded during the site load is reused here.
            this.cbxDataSource.SelectedIndex = 0;
        }

        /// <summary>
        /// Commands are cleared first so no transition is offered while loading. The proxy is built
        /// before the online read because the read uses this.proxy.
        /// </summary>
        private void LoadInformation()
        {
            this.NextCommands = new List<Cmd>();

            this.GetProxy();

            string getRegisteredProductVersionError = this.GetRegisteredProductVersion();

            // The registered version is read for both sources; only the way the available version
            // is obtained depends on the source.
            string getAvailableProductVersionError = this.selectedSource == LauncherSource.Online ? this.GetAvailableProductVersion() : this.GetAvailableProductVersionFromFile(null);

            this.ShowRegisteredProductVersion(getRegisteredProductVersionError);
            this.ShowAvailableProductVersion(getAvailableProductVersionError);

            // Runs even when both reads failed, so the target label and the commands always match
            // the current fields.
            this.WriteCacheAndHandleButtons();
        }

        /// <summary>
        /// An unparsable proxy address makes the WebProxy constructor throw. It is logged and the
        /// proxy stays null, so the request then goes without a proxy. Credentials are attached
        /// only when a user name is given, and the password may be empty.
        /// </summary>
        private void GetProxy()
        {
            // Built in a local first, so a constructor that throws leaves this.proxy null instead
            // of keeping the previous proxy.
            WebProxy proxy = null;
            try
            {
                if (!string.IsNullOrEmpty(this.txbProxyServer.Text))
                {
                    proxy = new WebProxy(this.txbProxyServer.Text);
                    if (!string.IsNullOrEmpty(this.txbProxyUser.Text))
                    {
                        proxy.Credentials = new NetworkCredential(this.txbProxyUser.Text, this.txbProxyPassword.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                UserControlLauncherVersion.Log.Warn("Getting proxy failed.");
                UserControlLauncherVersion.Log.Debug(string.Empty, ex);
            }

            // Overwrites the previous proxy on every load, so emptying the server box drops the
            // proxy on the next retry.
            this.proxy = proxy;
        }

        /// <summary>
        /// Any failure, including a site that is not set, becomes the message shown in red instead
        /// of a version, and the registration found for a site before is forgotten.
        /// </summary>
        private string GetRegisteredProductVersion()
        {
            string getRegisteredProductVersionError = string.Empty;
            try
            {
                // GetLastProductInfo stores its result in fields and returns nothing; only
                // exceptions reach this method.
                this.GetLastProductInfo(this.sccmSiteInfo.DeploymentDirectory, this.LauncherManufacturer, this.LauncherProductName);
            }
            catch (Exception ex)
            {
                this.registeredProductVersion = null;
                getRegisteredProductVersionError = ex.Message;
                UserControlLauncherVersion.Log.Warn("Getting registered product version failed.");
                UserControlLauncherVersion.Log.Debug(string.Empty, ex);
            }

            return getRegisteredProductVersionError;
        }

        /// <summary>
        /// Takes the site's registrations for the manufacturer and keeps those whose product name
        /// matches case-insensitively. The flag that a registration exists is only ever set here,
        /// never cleared.
        /// </summary>
        private void GetLastProductInfo(string deploymentDirectory, string manufacturer, string productName)
        {
            // Where is deferred, so products is evaluated once for Any and again for OrderBy.
            IEnumerable<ProductInfo> products = ApplicationStructureHelper.ListProductInfos(deploymentDirectory, manufacturer).Where(x => x.ProductName.Equals(productName, StringComparison.InvariantCultureIgnoreCase));
            if (products.Any())
            {
                // The ordinal string order of the padded keys puts the highest version last, so
                // Last() is the newest registration.
                List<ProductInfo> ordered = products.OrderBy(x => this.BuildVersionString(x.ProductVersion, x.PackageVersion)).ToList();
                this.registeredProductVersion = ordered.Last();
                this.isRegisteredProductVersionExisting = true;
            }
            else
            {
                this.registeredProductVersion = null;
            }
        }

        private string BuildVersionString(string productVersion, string packageVersion)
        {
            string[] productVersionParts = productVersion.Split('.');
            StringBuilder builder = new StringBuilder();
            foreach (string productVersionPart in productVersionParts)
            {
                builder.Append(productVersionPart.PadLeft(3, '0'));
                builder.Append(".");
            }
            builder.Append(packageVersion.PadLeft(3, '0'));

            return builder.ToString();
        }

        /// <summary>
        /// After one successful online read, the result is kept and the download is not repeated on
        /// site change or retry. Only a file choice resets this.
        /// </summary>
        private string GetAvailableProductVersion()
        {
            string getAvailableProductVersionError = string.Empty;
            try
            {
                // After a failed read the flag is still false, so the next load downloads again.
                if (!this.readAvailableProductVersionSucceeded)
                {
                    this.availableProductVersion = ReadAvailableProductVersion(this.proxy);
                    // Set only after the assignment has succeeded, so a read that throws leaves
                    // the flag untouched.
                    this.readAvailableProductVersionSucceeded = true;
                }
            }
            catch (WebException ex)
            {
                // For an HTTP error status, the label shows the server's description and code,
                // e.g. "Not Found (404)". Any web failure also reveals the proxy panel so the user
                // can enter a proxy and retry.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    // For a protocol error the exception carries the HTTP response whose status is
                    // shown.
                    HttpWebResponse resp = (HttpWebResponse)ex.Response;
                    getAvailableProductVersionError = $"{resp.StatusDescription} ({(int)resp.StatusCode})";

                }
                else
                {
                    getAvailableProductVersionError = ex.Message;
                }
                UserControlLauncherVersion.Log.Warn("Getting available product version failed.");
                UserControlLauncherVersion.Log.Debug(string.Empty, ex);
                this.panelProxy.Visible = true;
            }
            catch (Exception ex)
            {
                // Other failures, such as the format errors thrown by ReadAvailableProductVersion,
                // show their message but leave the proxy panel unchanged.
                getAvailableProductVersionError = ex.Message;
                UserControlLauncherVersion.Log.Warn("Getting available product version failed.");
                UserControlLauncherVersion.Log.Debug(string.Empty, ex);
            }

            return getAvailableProductVersionError;
        }

        /// <summary>
        /// Only the first line of the response counts, in the form "version;sourcePath". Empty
        /// fields are dropped, so a line like "1.0;" has fewer than two parts and is rejected.
        /// </summary>
        private AvailableProductVersion ReadAvailableProductVersion(IWebProxy proxy)
        {
            try
            {
                string firstLine = string.Empty;
                // The address comes from the launcher registration configuration;
                // WebRequest.Create picks the request type from its scheme.
                WebRequest request = WebRequest.Create(this.ConfigManager.LauncherRegistrationConfiguration.ProductVersionDownloadPath);
                if (proxy != null)
                {
                    // Without a user-entered proxy, the request keeps its default proxy setting.
                    request.Proxy = proxy;
                }
                using (Stream dataStream = request.GetResponse().GetResponseStream())
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The whole response is copied into memory in 1024-byte chunks before anything
                    // is parsed, although only its first line is used.
                    byte[] buffer = new byte[1024];
                    int read = dataStream.Read(buffer, 0, buffer.Length);
                    while (read > 0)
                    {
                        memoryStream.Write(buffer, 0, read);
                        read = dataStream.Read(buffer, 0, buffer.Length);
                    }

                    // The buffered copy is rewound before reading, otherwise ReadLine would start
                    // at the end and return null.
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    // StreamReader decodes as UTF-8 by default and detects a byte-order mark.
                    using (StreamReader reader = new StreamReader(memoryStream))
                    {
                        firstLine = reader.ReadLine();
                    }
                }

                // An empty body makes ReadLine return null, and a blank first line returns an
                // empty string; both are rejected here.
                if (string.IsNullOrEmpty(firstLine))
                {
                    throw new ArgumentException("No product version data found");
                }

                string[] split = firstLine.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (split.Length < 2)
                {
                    throw new ArgumentException("Invalid product version data");
                }

                // Fields after the second are ignored; for example, "2.4.1;path;x" gives version
                // "2.4.1" and source path "path".
                return new AvailableProductVersion() { ProductVersion = split[0], ProductSourcePath = split[1], IsLocalPath = false };
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A found registration shows in black with the ProductInfo kept in the Tag. Otherwise the
        /// label shows the error in red or the not-registered text in black, and the Tag is
        /// cleared.
        /// </summary>
        private void ShowRegisteredProductVersion(string getRegisteredProductVersionError)
        {
            if (this.registeredProductVersion != null)
            {
                this.labelRegisteredProductVersionValue.Text = this.registeredProductVersion.DisplayName;
                this.labelRegisteredProductVersionValue.ForeColor = Color.Black;
                this.labelRegisteredProductVersionValue.Tag = this.registeredProductVersion;
            }
            else
            {
                // show error message
                if (!string.IsNullOrEmpty(getRegisteredProductVersionError))
                {
                    this.labelRegisteredProductVersionValue.Text = getRegisteredProductVersionError;
                    this.labelRegisteredProductVersionValue.ForeColor = Color.Red;
                }
                else
                {
                    this.labelRegisteredProductVersionValue.Text = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_VERSION_NOT_REGISTERED);
                    this.labelRegisteredProductVersionValue.ForeColor = Color.Black;
                }
                this.labelRegisteredProductVersionValue.Tag = null;
            }
        }

        /// <summary>
        /// Follows the same three-way display as the registered label; the Tag set here is the
        /// value DoValidate checks when the step is left.
        /// </summary>
        private void ShowAvailableProductVersion(string getAvailableProductVersionError)
        {
            if (this.availableProductVersion != null)
            {
                this.labelAvailableProductVersionValue.Text = this.availableProductVersion.ProductVersion;
                this.labelAvailableProductVersionValue.ForeColor = Color.Black;
                this.labelAvailableProductVersionValue.Tag = this.availableProductVersion;
            }
            else
            {
                // show error message
                if (!string.IsNullOrEmpty(getAvailableProductVersionError))
                {
                    this.labelAvailableProductVersionValue.Text = getAvailableProductVersionError;
                    this.labelAvailableProductVersionValue.ForeColor = Color.Red;
                }
                else
                {
                    this.labelAvailableProductVersionValue.Text = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_VERSION_NOT_AVAILBLE);
                    this.labelAvailableProductVersionValue.ForeColor = Color.Black;
                }
                this.labelAvailableProductVersionValue.Tag = null;
            }
        }

        private void WriteCacheAndHandleButtons()
        {
            var gotAvailableProductVersion = this.availableProductVersion != null;
            var gotRegisteredProductVersion = this.registeredProductVersion != null;
            // Next is offered only with an available version and either a found registration or
            // none ever found. A failed registry read after an earlier successful one therefore
            // blocks Next instead of restarting at package "001".
            if (gotAvailableProductVersion && (gotRegisteredProductVersion || !this.isRegisteredProductVersionExisting))
            {
                // get and show target version
                ProductInfo targetProductVersion;
                if (gotRegisteredProductVersion)
                {
                    // Continues numbering from the newest registration of the current site.
                    targetProductVersion = this.CreateTargetProductInfo(this.registeredProductVersion, this.availableProductVersion.ProductVersion);
                }
                else
                {
                    // No registration has ever been found, so the target starts from the
                    // configured names.
                    targetProductVersion = this.CreateTargetProductInfo(this.availableProductVersion.ProductVersion);
                }
                this.labelTargetProductVersionValue.Text = targetProductVersion.DisplayName;

                // write cache
                CacheLauncherRegistration cache = this.CacheManager.GetCache(CacheType.LauncherRegistration) as CacheLauncherRegistration;
                cache.SccmSiteInfo = this.sccmSiteInfo;
                cache.RegisteredProductInfo = this.registeredProductVersion;
                cache.TargetProductInfo = targetProductVersion;
                cache.LauncherSourcePath = this.availableProductVersion.ProductSourcePath;
                cache.IsLocalPath = this.availableProductVersion.IsLocalPath;
                cache.Proxy = this.proxy;

                // set transition Commands
                this.NextCommands = new List<Cmd>() { Cmd.Next, Cmd.Cancel };
            }
            else
            {
                // A dash replaces any earlier target while Next is withheld.
                this.labelTargetProductVersionValue.Text = "-";
                this.NextCommands = new List<Cmd>() { Cmd.Cancel };
            }
        }

        /// <summary>
        /// Same product version as registered: the package version is the registered one plus one,
        /// e.g. "004" becomes "005". A different product version restarts at "001". If the
        /// registered package version is not an integer, the failure is logged and "001" is used.
        /// D3 only pads, so 1000 and above print as four or more digits.
        /// </summary>
        private ProductInfo CreateTargetProductInfo(ProductInfo registeredProductVersion, string availableVersion)
        {
            int newPackageVersion = 1;
            if (registeredProductVersion.ProductVersion.Equals(availableVersion, StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    newPackageVersion = int.Parse(registeredProductVersion.PackageVersion) + 1;
                }
                catch (Exception ex)
                {
                    UserControlLauncherVersion.Log.Error($"Read packageVersion '{registeredProductVersion.PackageVersion}' failed", ex);
                }
            }

            // Manufacturer and product name are copied from the registration, so their casing
            // follows it and not the configuration.
            ProductInfo productInfo = new ProductInfo(
                registeredProductVersion.Manufacturer,
                registeredProductVersion.ProductName,
                availableVersion,
                $"{newPackageVersion:D3}");

            // The description is set after construction because the provider takes the finished
            // ProductInfo together with the current site.
            productInfo.LocalizedDescription = this.localizedDescriptionProvider.GetLocalizedDescriptionName(productInfo, this.sccmSiteInfo);

            return productInfo;
        }

        /// <summary>
        /// Used when the site has no registration at all, so manufacturer and product name come
        /// from the configuration and the package version is always "001".
        /// </summary>
        private ProductInfo CreateTargetProductInfo(string availableVersion)
        {
            int newPackageVersion = 1;
            ProductInfo productInfo = new ProductInfo(
               this.LauncherManufacturer,
               this.LauncherProductName,
               availableVersion,
               $"{newPackageVersion:D3}");

            productInfo.LocalizedDescription = this.localizedDescriptionProvider.GetLocalizedDescriptionName(productInfo, this.sccmSiteInfo);

            return productInfo;
        }

        /// <summary>
        /// Only the available version is refreshed here. The registered version from the last site
        /// load is reused for the target calculation.
        /// </summary>
        private void ClickBrowseForZip(object sender, EventArgs e)
        {
            // The pattern after the bar limits the dialog to files ending in .zip.
            this.openFileDialog.Filter = "Zip (*.zip) | *.zip";
            var result = this.openFileDialog.ShowDialog();
            // Cancelling the dialog leaves the path box, the available version and the commands as
            // they were.
            if (result == DialogResult.OK)
            {
                this.txbLauncherSetupZip.Text = this.openFileDialog.FileName;
                string getAvailableProductVersionError = this.GetAvailableProductVersionFromFile(this.openFileDialog.FileName);
                this.ShowAvailableProductVersion(getAvailableProductVersionError);
                this.WriteCacheAndHandleButtons();
            }
        }

        private string GetAvailableProductVersionFromFile(string filePath)
        {
            // reset information
            this.availableProductVersion = null;
            this.readAvailableProductVersionSucceeded = false;
            string getAvailableProductVersionError = string.Empty;

            // LoadInformation passes null for the file source, so a source switch always starts as
            // "no file selected" until a zip is browsed.
            if (string.IsNullOrEmpty(filePath))
            {
                getAvailableProductVersionError = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_NO_FILE_SELECTED);
            }
            else
            {
                try
                {
                    // parse file name to get version
                    string filename = Path.GetFileNameWithoutExtension(filePath);
                    // The version is the third dash-separated field of the file name without
                    // extension, e.g. "Launcher-Setup-2.4.1.zip" gives "2.4.1". A name with fewer
                    // than three fields throws here and is reported as an invalid file.
                    string version = filename.Split(new char[] { '-' })[2];
                    // The full chosen path becomes the source path and is marked as local.
                    this.availableProductVersion = new AvailableProductVersion() { ProductVersion = version, ProductSourcePath = filePath, IsLocalPath = true };
                }
                catch (Exception ex)
                {
                    getAvailableProductVersionError = LanguageManager.GetString(MLExpression.UC_LAUNCHER_VERSION_INVALID_FILE);
                    UserControlLauncherVersion.Log.Error(getAvailableProductVersionError, ex);
                }
            }

            return getAvailableProductVersionError;
        }
        #endregion

        #region *** UI handler ***
        /// <summary>
        /// Runs on every index change, including the one made by LoadSccmSiteComboBox during Init.
        /// </summary>
        private void SelectedSccmSiteChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                SccmSiteComboBoxItem sccmSiteItem = comboBox.SelectedItem as SccmSiteComboBoxItem;
                if (sccmSiteItem != null)
                {
                    // The site is stored before the reload because GetRegisteredProductVersion
                    // reads it.
                    this.sccmSiteInfo = sccmSiteItem.SccmSiteInfo;
                    this.LoadInformation();
                }
            }
        }

        private void SelectedLauncherSourceChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                LauncherSourceComboBoxItem sourceItem = comboBox.SelectedItem as LauncherSourceComboBoxItem;
                this.selectedSource = sourceItem.LauncherSource;
                // Reloads everything, not only the available version, so the proxy and the
                // registered version are read again too.
                this.LoadInformation();
            }
            // The proxy panel stays visible only if it already was and the source is online. It is
            // never opened here; only a web failure opens it.
            this.panelProxy.Visible = this.selectedSource == LauncherSource.Online && this.panelProxy.Visible;
            // With Online selected this hides the zip panel, and with the file source it shows the
            // zip panel in the place shared with the proxy panel.
            this.panelZip.Visible = this.selectedSource == LauncherSource.FileSystem;
        }

        /// <summary>
        /// Hides the proxy panel before reloading; a further web failure shows it again.
        /// </summary>
        private void RetryGettingInfos(object sender, EventArgs e)
        {
            this.panelProxy.Visible = false;
            // GetProxy inside the reload picks up whatever the proxy boxes now hold.
            this.LoadInformation();
        }
        #endregion

        #region ** information **
        #endregion

        #region ** InitializeComponent **
        /// <summary>
        /// The components container is disposed only when disposing; base.Dispose then releases the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode muss nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbxSccmSite = new ComboBox();
            this.labelSccmSite = new Label();
            this.labelRegisteredProductVersion = new Label();
            this.labelAvailableProductVersion = new Label();
            this.labelRegisteredProductVersionValue = new Label();
            this.labelAvailableProductVersionValue = new Label();
            this.labelTargetProductVersionValue = new Label();
            this.labelTargetProductVersion = new Label();
            this.labelProxyServer = new Label();
            this.txbProxyServer = new TextBox();
            this.txbProxyUser = new TextBox();
            this.labelProxyUser = new Label();
            this.labelProxyPassword = new Label();
            this.txbProxyPassword = new TextBox();
            this.btnRetry = new Button();
            this.btnBrowseZip = new Button();
            this.txbLauncherSetupZip = new TextBox();
            this.labelLauncherSetup = new Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.lineZip = new Label();
            this.labelProxy = new Label();
            this.lineProxy = new Label();
            this.labelZip = new Label();
            this.panelZip = new Panel();
            this.panelProxy = new Panel();
            this.labelSource = new Label();
            this.cbxDataSource = new ComboBox();
            this.panelVersionInfo = new Panel();
            this.lineVersionInfo = new Label();
            this.labelVersionInfo = new Label();
            this.panelZip.SuspendLayout();
            this.panelProxy.SuspendLayout();
            this.panelVersionInfo.SuspendLayout();

            this.SuspendLayout();
            // 
            // cbxSccmSite
            // 
            this.cbxSccmSite.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxSccmSite.FormattingEnabled = true;
            this.cbxSccmSite.Location = new System.Drawing.Point(123, 34);
            this.cbxSccmSite.Name = "cbxSccmSite";
            this.cbxSccmSite.Size = new System.Drawing.Size(340, 21);
            this.cbxSccmSite.TabIndex = 1;
            this.cbxSccmSite.SelectedIndexChanged += new EventHandler(this.SelectedSccmSiteChanged);
            // 
            // labelSccmSite
            // 
            this.labelSccmSite.AutoSize = true;
            this.labelSccmSite.Location = new System.Drawing.Point(14, 37);
            this.labelSccmSite.Name = "labelSccmSite";
            this.labelSccmSite.Size = new System.Drawing.Size(67, 13);
            this.labelSccmSite.TabIndex = 10;
            this.labelSccmSite.Text = "<Sccm Site>";
            // 
            // labelRegisteredProductVersion
            // 
            this.labelRegisteredProductVersion.AutoSize = true;
            this.labelRegisteredProductVersion.Location = new System.Drawing.Point(11, 47);
            this.labelRegisteredProductVersion.Name = "labelRegisteredProductVersion";
            this.labelRegisteredProductVersion.Size = new System.Drawing.Size(108, 13);
            this.labelRegisteredProductVersion.TabIndex = 11;
            this.labelRegisteredProductVersion.Text = "<Registered Version>";
            // 
            // labelAvailableProductVersion
            // 
            this.labelAvailableProductVersion.AutoSize = true;
            this.labelAvailableProductVersion.Location = new System.Drawing.Point(11, 77);
            this.labelAvailableProductVersion.Name = "labelAvailableProductVersion";
            this.labelAvailableProductVersion.Size = new System.Drawing.Size(100, 13);
            this.labelAvailableProductVersion.TabIndex = 12;
            this.labelAvailableProductVersion.Text = "<Available Version>";
            // 
            // labelRegisteredProductVersionValue
            // 
            this.labelRegisteredProductVersionValue.AutoSize = true;
            this.labelRegisteredProductVersionValue.Location = new System.Drawing.Point(120, 47);
            this.labelRegisteredProductVersionValue.Name = "labelRegisteredProductVersionValue";
            this.labelRegisteredProductVersionValue.Size = new System.Drawing.Size(169, 13);
            this.labelRegisteredProductVersionValue.TabIndex = 17;
            this.labelRegisteredProductVersionValue.Text = "<RegisteredProductVersionValue>";
            // 
            // labelAvailableProductVersionValue
            // 
            this.labelAvailableProductVersionValue.AutoSize = true;
            this.labelAvailableProductVersionValue.Location = new System.Drawing.Point(120, 77);
            this.labelAvailableProductVersionValue.Name = "labelAvailableProductVersionValue";
            this.labelAvailableProductVersionValue.Size = new System.Drawing.Size(161, 13);
            this.labelAvailableProductVersionValue.TabIndex = 18;
            this.labelAvailableProductVersionValue.Text = "<AvailableProductVersionValue>";
            // 
            // labelTargetProductVersionValue
            // 
            this.labelTargetProductVersionValue.AutoSize = true;
            this.labelTargetProductVersionValue.Location = new System.Drawing.Point(120, 107);
            this.labelTargetProductVersionValue.Name = "labelTargetProductVersionValue";
            this.labelTargetProductVersionValue.Size = new System.Drawing.Size(149, 13);
            this.labelTargetProductVersionValue.TabIndex = 19;
            this.labelTargetProductVersionValue.Text = "<TargetProductVersionValue>";
            // 
            // labelTargetProductVersion
            // 
            this.labelTargetProductVersion.AutoSize = true;
            this.labelTargetProductVersion.Location = new System.Drawing.Point(11, 107);
            this.labelTargetProductVersion.Name = "labelTargetProductVersion";
            this.labelTargetProductVersion.Size = new System.Drawing.Size(88, 13);
            this.labelTargetProductVersion.TabIndex = 13;
            this.labelTargetProductVersion.Text = "<Target Version>";
            // 
            // labelProxyServer
            // 
            this.labelProxyServer.AutoSize = true;
            this.labelProxyServer.Location = new System.Drawing.Point(11, 47);
            this.labelProxyServer.Name = "labelProxyServer";
            this.labelProxyServer.Size = new System.Drawing.Size(79, 13);
            this.labelProxyServer.TabIndex = 14;
            this.labelProxyServer.Text = "<Proxy Server>";
            // 
            // txbProxyServer
            // 
            this.txbProxyServer.Location = new System.Drawing.Point(120, 44);
            this.txbProxyServer.Name = "txbProxyServer";
            this.txbProxyServer.Size = new System.Drawing.Size(340, 20);
            this.txbProxyServer.TabIndex = 2;
            // 
            // txbProxyUser
            // 
            this.txbProxyUser.Location = new System.Drawing.Point(120, 74);
            this.txbProxyUser.Name = "txbProxyUser";
            this.txbProxyUser.Size = new System.Drawing.Size(157, 20);
            this.txbProxyUser.TabIndex = 3;
            // 
            // labelProxyUser
            // 
            this.labelProxyUser.AutoSize = true;
            this.labelProxyUser.Location = new System.Drawing.Point(11, 77);
            this.labelProxyUser.Name = "labelProxyUser";
            this.labelProxyUser.Size = new System.Drawing.Size(70, 13);
            this.labelProxyUser.TabIndex = 15;
            this.labelProxyUser.Text = "<Proxy User>";
            // 
            // labelProxyPassword
            // 
            this.labelProxyPassword.AutoSize = true;
            this.labelProxyPassword.Location = new System.Drawing.Point(11, 107);
            this.labelProxyPassword.Name = "labelProxyPassword";
            this.labelProxyPassword.Size = new System.Drawing.Size(94, 13);
            this.labelProxyPassword.TabIndex = 16;
            this.labelProxyPassword.Text = "<Proxy Password>";
            // 
            // txbProxyPassword
            // 
            this.txbProxyPassword.Location = new System.Drawing.Point(120, 104);
            this.txbProxyPassword.Name = "txbProxyPassword";
            this.txbProxyPassword.PasswordChar = '*';
            this.txbProxyPassword.Size = new System.Drawing.Size(157, 20);
            this.txbProxyPassword.TabIndex = 4;
            // 
            // btnRetry
            // 
            this.btnRetry.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRetry.Location = new System.Drawing.Point(808, 141);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(150, 23);
            this.btnRetry.TabIndex = 20;
            this.btnRetry.Text = "Retry";
            this.btnRetry.UseVisualStyleBackColor = true;
            this.btnRetry.Click += new EventHandler(this.RetryGettingInfos);
            // 
            // btnBrowseZip
            // 
            this.btnBrowseZip.Location = new System.Drawing.Point(429, 42);
            this.btnBrowseZip.Name = "btnBrowseZip";
            this.btnBrowseZip.Size = new System.Drawing.Size(31, 23);
            this.btnBrowseZip.TabIndex = 2;
            this.btnBrowseZip.Text = "...";
            this.btnBrowseZip.UseVisualStyleBackColor = true;
            this.btnBrowseZip.Click += new EventHandler(this.ClickBrowseForZip);
            // 
            // txbLauncherSetupZip
            // 
            this.txbLauncherSetupZip.Location = new System.Drawing.Point(120, 44);
            this.txbLauncherSetupZip.Name = "txbLauncherSetupZip";
            this.txbLauncherSetupZip.ReadOnly = true;
            this.txbLauncherSetupZip.Size = new System.Drawing.Size(303, 20);
            this.txbLauncherSetupZip.TabIndex = 1;
            // 
            // labelLauncherSetup
            // 
            this.labelLauncherSetup.AutoSize = true;
            this.labelLauncherSetup.Location = new System.Drawing.Point(11, 47);
            this.labelLauncherSetup.Name = "labelLauncherSetup";
            this.labelLauncherSetup.Size = new System.Drawing.Size(92, 13);
            this.labelLauncherSetup.TabIndex = 0;
            this.labelLauncherSetup.Text = "<LauncherSetup>";
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // lineZip
            // 
            this.lineZip.BorderStyle = BorderStyle.Fixed3D;
            this.lineZip.Dock = DockStyle.Top;
            this.lineZip.Location = new System.Drawing.Point(0, 0);
            this.lineZip.Name = "lineZip";
            this.lineZip.Size = new System.Drawing.Size(961, 2);
            this.lineZip.TabIndex = 22;
            // 
            // labelProxy
            // 
            this.labelProxy.AutoSize = true;
            this.labelProxy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProxy.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelProxy.Location = new System.Drawing.Point(11, 17);
            this.labelProxy.Name = "labelProxy";
            this.labelProxy.Size = new System.Drawing.Size(56, 13);
            this.labelProxy.TabIndex = 23;
            this.labelProxy.Text = "<PROXY>";
            // 
            // lineProxy
            // 
            this.lineProxy.BorderStyle = BorderStyle.Fixed3D;
            this.lineProxy.Dock = DockStyle.Top;
            this.lineProxy.Location = new System.Drawing.Point(0, 0);
            this.lineProxy.Name = "lineProxy";
            this.lineProxy.Size = new System.Drawing.Size(961, 2);
            this.lineProxy.TabIndex = 24;
            // 
            // labelZip
            // 
            this.labelZip.AutoSize = true;
            this.labelZip.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelZip.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelZip.Location = new System.Drawing.Point(11, 17);
            this.labelZip.Name = "labelZip";
            this.labelZip.Size = new System.Drawing.Size(132, 13);
            this.labelZip.TabIndex = 25;
            this.labelZip.Text = "<MANUELLER UPLOAD>";
            // 
            // panelZip
            // 
            this.panelZip.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelZip.Controls.Add(this.lineZip);
            this.panelZip.Controls.Add(this.labelZip);
            this.panelZip.Controls.Add(this.btnBrowseZip);
            this.panelZip.Controls.Add(this.labelLauncherSetup);
            this.panelZip.Controls.Add(this.txbLauncherSetupZip);
            this.panelZip.Location = new System.Drawing.Point(3, 234);
            this.panelZip.Name = "panelZip";
            this.panelZip.Size = new System.Drawing.Size(961, 70);
            this.panelZip.TabIndex = 26;
            this.panelZip.Visible = false;
            // 
            // panelProxy
            // 
            this.panelProxy.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelProxy.Controls.Add(this.lineProxy);
            this.panelProxy.Controls.Add(this.labelProxy);
            this.panelProxy.Controls.Add(this.btnRetry);
            this.panelProxy.Controls.Add(this.labelProxyServer);
            this.panelProxy.Controls.Add(this.txbProxyPassword);
            this.panelProxy.Controls.Add(this.labelProxyUser);
            this.panelProxy.Controls.Add(this.txbProxyUser);
            this.panelProxy.Controls.Add(this.labelProxyPassword);
            this.panelProxy.Controls.Add(this.txbProxyServer);
            this.panelProxy.Location = new System.Drawing.Point(3, 234);
            this.panelProxy.Name = "panelProxy";
            this.panelProxy.Size = new System.Drawing.Size(961, 167);
            this.panelProxy.TabIndex = 27;
            this.panelProxy.Visible = false;
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(14, 67);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(53, 13);
            this.labelSource.TabIndex = 28;
            this.labelSource.Text = "<Source>";
            // 
            // cbxDataSource
            // 
            this.cbxDataSource.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxDataSource.FormattingEnabled = true;
            this.cbxDataSource.Location = new System.Drawing.Point(123, 64);
            this.cbxDataSource.Name = "cbxDataSource";
            this.cbxDataSource.Size = new System.Drawing.Size(340, 21);
            this.cbxDataSource.TabIndex = 29;
            this.cbxDataSource.SelectedIndexChanged += new EventHandler(this.SelectedLauncherSourceChanged);
            // 
            // panelVersionInfo
            // 
            this.panelVersionInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelVersionInfo.Controls.Add(this.lineVersionInfo);
            this.panelVersionInfo.Controls.Add(this.labelVersionInfo);
            this.panelVersionInfo.Controls.Add(this.labelRegisteredProductVersion);
            this.panelVersionInfo.Controls.Add(this.labelAvailableProductVersion);
            this.panelVersionInfo.Controls.Add(this.labelTargetProductVersion);
            this.panelVersionInfo.Controls.Add(this.labelTargetProductVersionValue);
            this.panelVersionInfo.Controls.Add(this.labelRegisteredProductVersionValue);
            this.panelVersionInfo.Controls.Add(this.labelAvailableProductVersionValue);
            this.panelVersionInfo.Location = new System.Drawing.Point(3, 97);
            this.panelVersionInfo.Name = "panelVersionInfo";
            this.panelVersionInfo.Size = new System.Drawing.Size(961, 127);
            this.panelVersionInfo.TabIndex = 30;
            // 
            // lineVersionInfo
            // 
            this.lineVersionInfo.BorderStyle = BorderStyle.Fixed3D;
            this.lineVersionInfo.Dock = DockStyle.Top;
            this.lineVersionInfo.Location = new System.Drawing.Point(0, 0);
            this.lineVersionInfo.Name = "lineVersionInfo";
            this.lineVersionInfo.Size = new System.Drawing.Size(961, 2);
            this.lineVersionInfo.TabIndex = 26;
            // 
            // labelVersionInfo
            // 
            this.labelVersionInfo.AutoSize = true;
            this.labelVersionInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVersionInfo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelVersionInfo.Location = new System.Drawing.Point(11, 17);
            this.labelVersionInfo.Name = "labelVersionInfo";
            this.labelVersionInfo.Size = new System.Drawing.Size(95, 13);
            this.labelVersionInfo.TabIndex = 25;
            this.labelVersionInfo.Text = "<VERSION INFO>";
            // 
            // UserControlLauncherVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelVersionInfo);
            this.Controls.Add(this.cbxDataSource);
            this.Controls.Add(this.labelSource);
            this.Controls.Add(this.panelProxy);
            this.Controls.Add(this.panelZip);
            this.Controls.Add(this.cbxSccmSite);
            this.Controls.Add(this.labelSccmSite);
            this.Name = "UserControlLauncherVersion";
            this.Size = new System.Drawing.Size(967, 407);
            this.panelZip.ResumeLayout(false);
            this.panelZip.PerformLayout();
            this.panelProxy.ResumeLayout(false);
            this.panelProxy.PerformLayout();
            this.panelVersionInfo.ResumeLayout(false);
            this.panelVersionInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
