/*
 * Builds the wizard step that offers existing SCCM applications for supersedence by the product
 * being registered. On first load it connects with the cached site credentials and fetches
 * applications that match the cached manufacturer and product name. It splits them into apps whose
 * deployment types match the configured ones and apps whose types differ, and stores both lists in
 * the supersedence cache so later visits reuse them. Both grids bind to those cached lists, and
 * the step is skipped when the matching list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    internal partial class UserControlStepSupersedence : UserControlDefault
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly CacheSccmSite cacheSccmSite;
        private readonly CacheApplication cacheApplication;
        private readonly CacheDeploymentType cacheDeploymentType;
        private readonly CacheSupersedence cacheSupersedence;

        /// <summary>
        /// All four caches must be fetched before LoadSupersedences, which reads each of them.
        /// </summary>
        public UserControlStepSupersedence(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy)
            : base(stepType, configManager, cacheManager, sccmProxy, Cmd.Back, Cmd.Next)
        {
            this.InitializeComponent();

            this.cacheSccmSite = cacheManager.GetCache(CacheType.StepSccmSite) as CacheSccmSite;
            this.cacheApplication = cacheManager.GetCache(CacheType.StepApplication) as CacheApplication;
            this.cacheDeploymentType = cacheManager.GetCache(CacheType.StepDeploymentType) as CacheDeploymentType;
            this.cacheSupersedence = cacheManager.GetCache(CacheType.StepSupersedence) as CacheSupersedence;

            this.SetLang();
            this.LoadSupersedences();

            // Only the matching list counts here, so the step is skipped even when apps with
            // differing deployment types were found.
            if (this.cacheSupersedence.Supersedes.Count() == 0)
            {
                this.SkipThisStep = true;
            }
        }

        protected override string GetTitle()
        {
            return LanguageManager.GetString(MLExpression.UserControlStepSupersedence_Title);
        }

        private void SetLang()
        {
            this.gridColumnSelect.HeaderText = LanguageManager.GetString(MLExpression.UserControlStepSupersedence_GridColumnSelect_HeaderText);
            this.gridColumnApplication.HeaderText = LanguageManager.GetString(MLExpression.UserControlStepSupersedence_GridColumnApplication_HeaderText);
            this.gridColumnUninstall.HeaderText = LanguageManager.GetString(MLExpression.UserControlStepSupersedence_GridColumnUninstall_HeaderText);
            this.gridColumnApp.HeaderText = LanguageManager.GetString(MLExpression.UserControlStepSupersedence_GridColumnApplication_HeaderText);
            this.labelValidApps.Text = LanguageManager.GetString(MLExpression.UserControlStepSupersedence_LabelValidApps_Text);
            this.labelInvalidApps.Text = LanguageManager.GetString(MLExpression.UserControlStepSupersedence_LabelInvalidApps_Text);
            this.labelNoApps.Text = LanguageManager.GetString(MLExpression.UserControlStepSupersedence_LabelNoApps_Text);
            // Overrides the designer's centred header style so that only this column's header is
            // left aligned.
            this.gridColumnApplication.HeaderCell.Style = new System.Windows.Forms.DataGridViewCellStyle
            {
                Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft
            };
        }

        private void LoadSupersedences()
        {
            // SCCM is queried only while the cache holds no list, so returning to this step shows
            // the earlier results without reconnecting.
            if (this.cacheSupersedence.Supersedes == null)
            {
                IList<Supersede> validApps = new List<Supersede>();
                IList<Supersede> invalidApps = new List<Supersede>();

                try
                {
                    // If Connect returns false, both lists stay empty but are still cached, so the
                    // step shows the no-apps label and is not queried again.
                    if (this.SccmProxy.Connect(this.cacheSccmSite.SccmSite.HostName, this.cacheSccmSite.SccmSite.UserName,
                        this.cacheSccmSite.SccmSite.Password))
                    {
                        IDictionary<string, string> appInfos = this.SccmProxy.GetApplicationsByManufacturerAndProductName(this.cacheApplication.ProductInfo.Manufacturer,
                            this.cacheApplication.ProductInfo.ProductName);

                        foreach (KeyValuePair<string, string> appInfo in appInfos)
                        {
                            Supersede supersede = new Supersede(appInfo.Key, appInfo.Value,
                                this.SccmProxy.GetDeploymentTypesByApplication(appInfo.Key));

                            // An app matches only if it has as many deployment types as are
                            // configured and every configured DisplayName is among them. With
                            // configured A and B: an app with A and B matches, one with only A
                            // fails the count, and one with A and C fails the lookup.
                            if (supersede.DeploymentTypes.Count() == this.cacheDeploymentType.DeploymentConfigs.Count())
                            {
                                bool isValidApp = true;

                                foreach (AbstractDeploymentConfig deploymentConfig in this.cacheDeploymentType.DeploymentConfigs)
                                {
                                    if (!supersede.DeploymentTypes.Contains(deploymentConfig.DisplayName))
                                    {
                                        isValidApp = false;

                                        break;
                                    }
                                }

                                if (isValidApp)
                                {
                                    validApps.Add(supersede);

                                    continue;
                                }
                            }

                            // Reached both on a count mismatch and on a missing name, because the
                            // continue above skips this line only for matching apps.
                            invalidApps.Add(supersede);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Only the message is logged; any apps gathered before the failure are still
                    // cached below.
                    Log.Error(e.Message);
                }

                this.cacheSupersedence.Supersedes = validApps;
                this.cacheSupersedence.AppsWithDiffDT = invalidApps;
            }

            // An empty list hides its panel, and the no-apps label appears only when both panels
            // are hidden.
            this.panelTop.Visible = this.cacheSupersedence.Supersedes.Count() > 0;
            this.panelBottom.Visible = this.cacheSupersedence.AppsWithDiffDT.Count() > 0;
            this.labelNoApps.Visible = !this.panelTop.Visible && !this.panelBottom.Visible;

            // Turning off auto-generation keeps just the designer columns, which bind through
            // their DataPropertyName.
            this.gridValidApps.AutoGenerateColumns = false;
            this.gridValidApps.DataSource = this.cacheSupersedence.Supersedes;

            this.gridInvalidApps.AutoGenerateColumns = false;
            this.gridInvalidApps.DataSource = this.cacheSupersedence.AppsWithDiffDT;
        }
    }
}
