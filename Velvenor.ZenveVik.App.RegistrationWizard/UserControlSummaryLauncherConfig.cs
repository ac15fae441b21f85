/*
 * Lists the launcher configuration files produced by the earlier prepare step on a summary wizard
 * step that offers only Back and Close. The constructor looks up that step's cache from the cache
 * manager and writes each generated file path onto its own line in a label.
 */
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    using System.Windows.Forms;

    /// <summary>
    /// Step showing the generated launcher configuration files
    /// </summary>
    internal partial class UserControlSummaryLauncherConfig : UserControlDefault
    {
        #region Fields
        /// <summary>
        /// Prepare-step cache, fetched once in the constructor and read by ShowGeneratedFiles.
        /// </summary>
        CachePrepareLauncherConfig cachePrepareLauncherConfig;
        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="UserControlSummaryLauncherConfig"/> class.
        /// </summary>
        public UserControlSummaryLauncherConfig(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy)
            : base(stepType, configManager, cacheManager, sccmProxy, new Cmd[] { Cmd.Back, Cmd.Close })
        {
            InitializeComponent();
            this.cachePrepareLauncherConfig = cacheManager.GetCache(CacheType.StepPrepareLauncherConfig) as CachePrepareLauncherConfig;

            // Must follow InitializeComponent, which creates labelGeneratedConfigs.
            ShowGeneratedFiles();
        }

        /// <summary>
        /// Validate the step
        /// </summary>
        /// <returns>
        /// Status 
        /// </returns>
        public override Status DoValidate()
        {
            return base.DoValidate();
        }

        private void ShowGeneratedFiles()
        {
            foreach(string configFile in cachePrepareLauncherConfig.GeneratedConfigFiles)
            {
                // Appends to whatever text the label already holds, so files "a" and "b" add
                // "a\nb\n".
                labelGeneratedConfigs.Text += configFile + "\n";
            }
        }
    }
}
