/*
 * Step that lets the user pick one application from those found under the SCCM site's deployment
 * directory. The product list is built once and kept in the application-selection cache, so later
 * instances of this step reuse it and restore the earlier pick. A search box showing a gray
 * placeholder filters the list by case-insensitive substring. Every change of list selection
 * writes the matching product back into the cache, and DoValidate checks that cached pick.
 */
namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    using log4net;
    using Velvenor.ZenveVik.App.Common;
    using Velvenor.ZenveVik.App.Sccm;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    internal class UserControlStepApplicationSelection : UserControlDefault
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private CacheApplicationSelection cache;

        public UserControlStepApplicationSelection(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy)
            : base(stepType, configManager, cacheManager, sccmProxy, Cmd.Back, Cmd.Next, Cmd.Cancel)
        {
            InitializeComponent();
            // SetLanguage sets the search text to the placeholder, which fires TextChanged; the
            // handler ignores placeholder text, so it does not touch this.cache, which is still
            // null here.
            SetLanguage();

            this.cache = cacheManager.GetCache(CacheType.StepApplicationSelection) as CacheApplicationSelection;

            // The directory is scanned only when the cache holds no list yet; an empty list from a
            // missing directory is kept and not scanned again.
            if (this.cache.AvailableApplications == null)
            {
                CacheSccmSite cacheSccmSite = cacheManager.GetCache(CacheType.StepSccmSite) as CacheSccmSite;
                this.cache.AvailableApplications = this.FindApplicationsInDirectory(cacheSccmSite.SccmSite.DeploymentDirectory);
            }

            ProductInfo productInfo = this.cache.SelectedApplication;
            this.listBoxApplication.DataSource = this.cache.AvailableApplications.Select(x => x.DisplayName).ToList();

            if (productInfo != null)
            {
                // Changing the selection runs ApplicationListBoxSelectedIndexChanged, which maps
                // the name back to the first product with that DisplayName.
                this.listBoxApplication.SelectedItem = productInfo.DisplayName;
            }
        }

        public override Status DoValidate()
        {
            // Only the cached pick counts, and it is updated on every selection change and after
            // every search.
            if (cache.SelectedApplication == null)
                return new Status(false, LanguageManager.GetString(MLExpression.MSG_ERROR_SELECT_APPLICATION));

            return new Status(true);
        }

        protected override string GetTitle()
        {
            return LanguageManager.GetString(MLExpression.CAPTION_APPLICATIONSELECTION);
        }

        private void SetLanguage()
        {
            textBoxSearch.Text = LanguageManager.GetString(MLExpression.LABEL_SEARCH);
            textBoxSearch.ForeColor = Color.LightGray;
        }

        private void ApplicationListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxApplication.SelectedItem == null)
            {
                this.cache.SelectedApplication = null;
                return;
            }

            // Products are matched by DisplayName alone; with duplicate names, the first one in
            // AvailableApplications wins.
            this.cache.SelectedApplication = this.cache.AvailableApplications.Where(x => x.DisplayName.Equals(listBoxApplication.SelectedItem.ToString())).FirstOrDefault();
        }

        private void TextBoxSearchTextChanged(object sender, EventArgs e)
        {
            // Text equal to the placeholder counts as no search, so typing exactly the placeholder
            // words leaves the list as it is.
            if (textBoxSearch.Text != LanguageManager.GetString(MLExpression.LABEL_SEARCH))
            {
                ProductInfo productInfo = this.cache.SelectedApplication;
                // Typing "off" keeps names containing "Off" or "OFF" anywhere; an empty text keeps
                // every name, because IndexOf of an empty string returns the start index 0.
                listBoxApplication.DataSource = this.cache.AvailableApplications.Select(x => x.DisplayName).Where(x => x.IndexOf(textBoxSearch.Text, 0, StringComparison.InvariantCultureIgnoreCase) != -1).ToList();

                if (productInfo != null)
                {
                    // The earlier pick is restored only if it survived the filter.
                    if (listBoxApplication.Items.Contains(productInfo.DisplayName))
                    {
                        listBoxApplication.SelectedItem = productInfo.DisplayName;
                    }
                }

                // Mono raises no SelectedIndexChanged when a new DataSource empties the list, so
                // the pick is taken from the list here too.
                ApplicationListBoxSelectedIndexChanged(listBoxApplication, EventArgs.Empty);
            }
        }

        private void TextBoxSearchLeave(object sender, EventArgs e)
        {
            // The placeholder comes back only when the user leaves the box empty.
            if (textBoxSearch.Text.Length == 0)
            {
                textBoxSearch.Text = LanguageManager.GetString(MLExpression.LABEL_SEARCH);
                textBoxSearch.ForeColor = Color.LightGray;
            }
        }

        private void TextBoxSearchEnter(object sender, EventArgs e)
        {
            // The placeholder is removed only while the text still equals it, so typed search text
            // survives re-entering the box.
            if (textBoxSearch.Text == LanguageManager.GetString(MLExpression.LABEL_SEARCH))
            {
                textBoxSearch.Text = string.Empty;
                textBoxSearch.ForeColor = Color.Black;
            }
        }

        private ICollection<ProductInfo> FindApplicationsInDirectory(string path)
        {
            ICollection<ProductInfo> applications = new List<ProductInfo>();

            // Walks two levels deep: first-level folders are only walked, and each second-level
            // folder name is parsed with '_' as separator, together with its UTC creation time.
            DirectoryInfo directory = new DirectoryInfo(path);

            if (directory.Exists)
            {
                foreach (DirectoryInfo manufacturerDirectory in directory.GetDirectories())
                {
                    foreach (DirectoryInfo application in manufacturerDirectory.GetDirectories())
                    {
                        try
                        {
                            applications.Add(ProductInfo.Parse(application.Name, '_', application.CreationTimeUtc));
                        }
                        catch (Exception ex)
                        {
                            // A folder whose name cannot be parsed is logged and left out, so one
                            // bad folder does not stop the scan; a missing deployment directory
                            // yields an empty list.
                            Log.WarnFormat("Unable to parse product info of '{0}'.", application.Name);
                            Log.Debug(string.Empty, ex);
                        }
                    }
                }
            }

            return applications;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components = null;
        private ListBox listBoxApplication;
        private TextBox textBoxSearch;

        private void InitializeComponent()
        {
            this.listBoxApplication = new System.Windows.Forms.ListBox();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            //
            // applicationListBox
            //
            this.listBoxApplication.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right));
            this.listBoxApplication.FormattingEnabled = true;
            this.listBoxApplication.Location = new System.Drawing.Point(3, 29);
            this.listBoxApplication.Name = "applicationListBox";
            this.listBoxApplication.Size = new System.Drawing.Size(575, 407);
            this.listBoxApplication.TabIndex = 0;
            this.listBoxApplication.SelectedIndexChanged += new EventHandler(this.ApplicationListBoxSelectedIndexChanged);
            //
            // searchTextBox
            //
            this.textBoxSearch.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));

            this.textBoxSearch.Location = new System.Drawing.Point(3, 3);
            this.textBoxSearch.Name = "searchTextBox";
            this.textBoxSearch.Size = new System.Drawing.Size(575, 20);
            this.textBoxSearch.TabIndex = 1;
            this.textBoxSearch.TextChanged += new System.EventHandler(TextBoxSearchTextChanged);
            this.textBoxSearch.Enter += new System.EventHandler(this.TextBoxSearchEnter);
            this.textBoxSearch.Leave += new System.EventHandler(TextBoxSearchLeave);
            //
            // UserControlStepApplicationSelection
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.listBoxApplication);
            this.Name = "UserControlStepApplicationSelection";
            this.Size = new System.Drawing.Size(581, 449);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
