/*
 * Provides the wizard step for picking an SCCM site from the sites in the configuration. The combo
 * box lists each site's DisplayName, and every selection change stores the matching SccmSiteInfo
 * in the shared site cache. DoValidate then uses that cached site's host name and credentials to
 * reconnect the SccmProxy, unless validation is skipped. When exactly one site is configured, the
 * step marks itself to be skipped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    internal class UserControlStepSccmSite : UserControlDefault
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private CacheSccmSite cache;
        private readonly bool skipSccmValidation;

        private Label labelSccmSite;
        private ComboBox selectorSccmSite;
        private IContainer components = null;

        public UserControlStepSccmSite(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy, bool skipSccmValidation)
            : base(stepType, configManager, cacheManager, sccmProxy, new[] { Cmd.Next, Cmd.Cancel })
        {
            this.InitializeComponent();
            this.SetLanguage();

            // The cache must be fetched before InitCombobox, because setting SelectedIndex there
            // raises SelectedIndexChanged, whose handler writes the chosen site into this cache.
            this.cache = CacheManager.GetCache(CacheType.StepSccmSite) as CacheSccmSite;

            this.InitCombobox();

            // Only a count of exactly one sets SkipThisStep; with zero sites the step stays shown,
            // and the empty selection then fails validation.
            if (ConfigManager.SccmSites.Count() == 1)
            {
                this.SkipThisStep = true;
            }

            this.skipSccmValidation = skipSccmValidation;
        }

        public override Status DoValidate()
        {
            Status status = new Status(true);

            // An empty selection fails before any connection attempt is made.
            if (string.IsNullOrEmpty(this.selectorSccmSite.Text))
            {
                status = new Status(false, LanguageManager.GetString(MLExpression.LblInvalidSccmSiteValuesEntered));
            }
            else if (!this.skipSccmValidation)
            {
                // When skipSccmValidation is set, any non-empty selection passes without
                // contacting the site.
                try
                {
                    // The proxy is disconnected first so that the check opens a new connection to
                    // the cached site. A false return and an exception produce the same message,
                    // and only the exception is logged.
                    this.SccmProxy.Disconnect();
                    if (!this.SccmProxy.Connect(
                        this.cache.SccmSite.HostName,
                        this.cache.SccmSite.UserName,
                        this.cache.SccmSite.Password))
                    {
                        status = new Status(false, LanguageManager.GetString(MLExpression.LblConnToSccmProviderFailed));
                    }
                }
                catch (Exception e)
                {
                    Log.Error(e.Message);
                    status = new Status(false, LanguageManager.GetString(MLExpression.LblConnToSccmProviderFailed));
                }
            }

            return status;
        }

        protected override string GetTitle()
        {
            return LanguageManager.GetString(MLExpression.LblSelectTheSccmSiteToUse);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void SetLanguage()
        {
            this.labelSccmSite.Text = LanguageManager.GetString(MLExpression.Sccmsite);
        }

        private void InitCombobox()
        {
            foreach (SccmSiteInfo sccmSite in this.ConfigManager.SccmSites)
            {
               this.selectorSccmSite.Items.Add(sccmSite.DisplayName);
            }

            if (this.selectorSccmSite.Items.Count > 0)
            {
                // A cached site from an earlier visit is selected again by its name; with nothing
                // cached, the first site is selected and the change handler fills the cache.
                if (this.cache.SccmSite != null)
                {
                    // If the cached site's name is no longer in the list, FindStringExact returns
                    // -1 and nothing is selected.
                    this.selectorSccmSite.SelectedIndex = this.selectorSccmSite.FindStringExact(this.cache.SccmSite.DisplayName);
                }
                else
                {
                    this.selectorSccmSite.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Matches by an exact, case-sensitive DisplayName; when names are duplicated the first
        /// configured site wins, and when nothing matches the cache is set to null.
        /// </summary>
        private void SelectorSccmSiteSelectedIndexChanged(object sender, EventArgs e)
        {
            this.cache.SccmSite =
                this.ConfigManager.SccmSites.Where(p => p.DisplayName.Equals(this.selectorSccmSite.Text))
                    .FirstOrDefault();
        }

        private void InitializeComponent()
        {
            this.labelSccmSite = new Label();
            this.selectorSccmSite = new ComboBox();
            this.SuspendLayout();
            // 
            // labelSccmSite
            // 
            this.labelSccmSite.AutoSize = true;
            this.labelSccmSite.Location = new Point(14, 37);
            this.labelSccmSite.Name = "lblSccmSite";
            this.labelSccmSite.Size = new Size(58, 13);
            this.labelSccmSite.TabIndex = 0;
            this.labelSccmSite.Text = "Sccm Site:";
            // 
            // selectorSccmSite
            // 
            this.selectorSccmSite.DropDownStyle = ComboBoxStyle.DropDownList;
            this.selectorSccmSite.FormattingEnabled = true;
            this.selectorSccmSite.Location = new Point(78, 34);
            this.selectorSccmSite.Name = "cbxSccmSite";
            this.selectorSccmSite.Size = new Size(352, 21);
            this.selectorSccmSite.TabIndex = 1;
            this.selectorSccmSite.SelectedIndexChanged += new EventHandler(this.SelectorSccmSiteSelectedIndexChanged);
            // 
            // UserControlStepSccmSite
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.selectorSccmSite);
            this.Controls.Add(this.labelSccmSite);
            this.Name = "UserControlStep2";
            this.Size = new Size(565, 439);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
