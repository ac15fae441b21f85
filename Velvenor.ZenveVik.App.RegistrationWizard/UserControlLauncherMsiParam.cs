/*
 * Wizard page where the launcher license key, MSI log directory and custom MSI parameters are
 * edited against the LauncherRegistration cache. The constructor builds the controls, sets their
 * language texts, fills empty defaults from configuration and shows the cached values. DoValidate
 * checks the input and writes the accepted values back into the same cache. It also recomputes the
 * default flags that the constructor reads the next time the page is built.
 */
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Wizard page for the launcher license key, MSI log directory and custom MSI parameters, kept
    /// in the LauncherRegistration cache.
    /// </summary>
    internal class UserControlLauncherMsiParam : UserControlDefault
    {
        private System.Windows.Forms.TextBox txtbxLicenseKey;
        private System.Windows.Forms.Label labelLicenseKey;
        private System.Windows.Forms.Label labelMsiLogfileDirectory;
        private System.Windows.Forms.Label labelCustomParam;
        private System.Windows.Forms.TextBox txtbxCustomParam;
        private System.Windows.Forms.TextBox txtbxMsiLogDirectory;

        private System.ComponentModel.IContainer components = null;

        public UserControlLauncherMsiParam(StepType stepType, IConfigManager configManager, ICacheManager cacheManager,
            SccmProxy sccmProxy) : base(stepType, configManager, cacheManager, sccmProxy, 
                new[] {Cmd.Back, Cmd.Next,Cmd.Cancel })
        {
            // This must run first, because SetLanguage and the text box assignments below use the
            // controls it creates.
            InitializeComponent();
            SetLanguage();

            CacheLauncherRegistration cache = CacheManager.GetCache(CacheType.LauncherRegistration) as CacheLauncherRegistration;
            // Each value is loaded from configuration only while its default flag is set, then the
            // flag is cleared so the edited value stays when the page is rebuilt. DoValidate sets
            // the flags again.
            if (cache.UseDefaultLicenseKey)
            {
                cache.LicenseKey = ConfigManager.LauncherRegistrationConfiguration.LicenseKey;  
                cache.UseDefaultLicenseKey = false;
            }
            if (cache.UseDefaultLogDirectory)
            {               
                cache.LogDirectory = ConfigManager.LauncherRegistrationConfiguration.LogDirectory;
                cache.UseDefaultLogDirectory = false;
            }
            if (cache.UseDefaultCustomParams)
            {
                cache.CustomParams = ConfigManager.LauncherRegistrationConfiguration.CustomParams;
                cache.UseDefaultCustomParams = false;
            }            

            txtbxLicenseKey.Text = cache.LicenseKey;
            txtbxMsiLogDirectory.Text = cache.LogDirectory;
            // Each stored parameter gets its own line, and DoValidate reads them back through
            // Lines in the same way.
            txtbxCustomParam.Lines = cache.CustomParams.ToArray();
        }

        public override Status DoValidate()
        {
            string licenseKey = txtbxLicenseKey.Text;
            string msiLogDirectory = txtbxMsiLogDirectory.Text;
            

            // The log directory is required; the license key and custom parameters may be empty.
            if (string.IsNullOrEmpty(msiLogDirectory))
            {
                // Trim removes colons only at the ends of the label text, so the message reads as
                // the field name followed by the empty-field text. A value of only spaces is not
                // empty and passes this check.
                return new Status(false, 
                    string.Format("{0} {1}", 
                    LanguageManager.GetString(MLExpression.DirectoryMsiLoggingFile).Trim(new char[] { ':' }), 
                    LanguageManager.GetString(MLExpression.ThisFieldMustNotBeEmpty)));
            }

            // Lines are trimmed, then blank ones, spaces only included, are dropped.
            List<string> customParams = txtbxCustomParam.Lines
                .Select(x => x.Trim())
                .Where(x => !string.IsNullOrEmpty(x)).ToList();

            foreach (var param in customParams)
            {
                // Example: "CFG_INFOCONFIGNAME = my-config" splits into a name and a value that
                // are checked after trimming; a value containing a space or '_' is rejected.
                string[] paramEntries = param.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                // With RemoveEmptyEntries, a line like "=abc" gives one entry and is skipped. For
                // "A=B=C" only "B" is checked as the value. The name is matched ignoring case.
                if (paramEntries.Length > 1 &&
                    paramEntries[0].Trim().Equals("CFG_INFOCONFIGNAME", StringComparison.InvariantCultureIgnoreCase))
                {
                    string infoconfigName = paramEntries[1].Trim();
                    if (infoconfigName.Contains(' ') || infoconfigName.Contains('_'))
                    {
                        return new Status(false,
                            string.Format(LanguageManager.GetString(MLExpression.InvalidValueForCustomParameter),
                                "CFG_INFOCONFIGNAME"));
                    }
                }
            }

            // This is the same cache instance the constructor filled.
            CacheLauncherRegistration cache = CacheManager.GetCache(CacheType.LauncherRegistration) as CacheLauncherRegistration;

            // The license key and log directory are stored exactly as typed, without trimming.
            cache.LicenseKey = licenseKey;
            // Matching configuration again, ignoring case, sets the default flags back, so a later
            // configuration value is used the next time the page opens.
            cache.UseDefaultLicenseKey = licenseKey.Equals(ConfigManager.LauncherRegistrationConfiguration.LicenseKey, StringComparison.InvariantCultureIgnoreCase);
            cache.LogDirectory = msiLogDirectory;
            cache.UseDefaultLogDirectory = msiLogDirectory.Equals(ConfigManager.LauncherRegistrationConfiguration.LogDirectory, StringComparison.InvariantCultureIgnoreCase);
            cache.CustomParams = customParams;
            // Custom parameters count as default only when they match the configuration in the
            // same order and case.
            cache.UseDefaultCustomParams = ConfigManager.LauncherRegistrationConfiguration.CustomParams.SequenceEqual(customParams);

            // The cache is written only when every check passes. Any earlier return leaves the
            // cache as it was.
            return new Status(true);
        }

        protected override string GetTitle()
        {
            return LanguageManager.GetString(MLExpression.MsiParameters);
        }

        private void SetLanguage()
        {
            // These language strings replace the English texts that InitializeComponent sets as
            // defaults.
            this.labelLicenseKey.Text = LanguageManager.GetString(MLExpression.LicenseKey);
            this.labelMsiLogfileDirectory.Text = LanguageManager.GetString(MLExpression.DirectoryMsiLoggingFile);           
            this.labelCustomParam.Text = LanguageManager.GetString(MLExpression.CustomMsiParameters);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text boxes have tab indexes 0, 1 and 2, so focus moves through license key, log
        /// directory and custom parameters in their top-to-bottom order (y 34, 66, 112).
        /// </summary>
        private void InitializeComponent()
        {
            this.txtbxLicenseKey = new System.Windows.Forms.TextBox();
            this.labelLicenseKey = new System.Windows.Forms.Label();           
            this.labelMsiLogfileDirectory = new System.Windows.Forms.Label();
            this.labelCustomParam = new System.Windows.Forms.Label();
            this.txtbxCustomParam = new System.Windows.Forms.TextBox();
            this.txtbxMsiLogDirectory = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtbxLicenseKey
            // 
            this.txtbxLicenseKey.Location = new System.Drawing.Point(142, 34);
            this.txtbxLicenseKey.Name = "txtbxLicenseKey";
            this.txtbxLicenseKey.Size = new System.Drawing.Size(510, 20);
            this.txtbxLicenseKey.TabIndex = 0;
            // 
            // labelLicenseKey
            // 
            this.labelLicenseKey.AutoSize = true;
            this.labelLicenseKey.Location = new System.Drawing.Point(14, 37);
            this.labelLicenseKey.Name = "lbLicenseKey";
            this.labelLicenseKey.Size = new System.Drawing.Size(68, 13);
            this.labelLicenseKey.TabIndex = 1;
            this.labelLicenseKey.Text = "License Key:";          
            // 
            // lbMsiLogfileDirectory
            // 
            this.labelMsiLogfileDirectory.AutoSize = true;
            this.labelMsiLogfileDirectory.Location = new System.Drawing.Point(14, 69);
            this.labelMsiLogfileDirectory.Name = "lbMsiLogfileDirectory";
            this.labelMsiLogfileDirectory.Size = new System.Drawing.Size(108, 13);
            this.labelMsiLogfileDirectory.TabIndex = 2;
            this.labelMsiLogfileDirectory.Text = "Directory MSI Logfile:";
            // 
            // lbCustomParam
            // 
            this.labelCustomParam.AutoSize = true;
            this.labelCustomParam.Location = new System.Drawing.Point(14, 112);
            this.labelCustomParam.Name = "lbCustomParam";
            this.labelCustomParam.Size = new System.Drawing.Size(101, 13);
            this.labelCustomParam.TabIndex = 4;
            this.labelCustomParam.Text = "Custom Parameters:";
            // 
            // txtbxCustomParam
            // 
            this.txtbxCustomParam.Location = new System.Drawing.Point(142, 112);
            this.txtbxCustomParam.Multiline = true;
            this.txtbxCustomParam.Name = "txtbxCustomParam";
            this.txtbxCustomParam.Size = new System.Drawing.Size(510, 194);
            this.txtbxCustomParam.TabIndex = 2;
            // 
            // txtbxMsiLogDirectory
            // 
            this.txtbxMsiLogDirectory.Location = new System.Drawing.Point(142, 66);
            this.txtbxMsiLogDirectory.Name = "txtbxMsiLogDirectory";
            this.txtbxMsiLogDirectory.Size = new System.Drawing.Size(509, 20);
            this.txtbxMsiLogDirectory.TabIndex = 1;
            // 
            // UserControlLauncherMsiParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtbxMsiLogDirectory);                      
            this.Controls.Add(this.txtbxCustomParam);
            this.Controls.Add(this.labelCustomParam);                      
            this.Controls.Add(this.labelMsiLogfileDirectory);           
            this.Controls.Add(this.labelLicenseKey);
            this.Controls.Add(this.txtbxLicenseKey);                 
            this.Name = "UserControlLauncherMsiParam";
            this.Size = new System.Drawing.Size(736, 402);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
