/*
 * Lets the uninstall editor edit any of the four pre/post tasks by swapping its data in and out.
 * Init puts the selected task into a fresh LauncherConfig as its uninstallTask before handing it
 * to the base. GetProperties gives the base a scratch GenerateConfig, turns the uninstall values
 * it receives into a task with Fill, and stores that task in the real GenerateConfig through the
 * delegate. The subclasses only bind which LauncherConfig field is read and which GenerateConfig
 * property is written.
 */
using System;
using Velvenor.ZenveVik.App.Common;

namespace Velvenor.ZenveVik.App.RegistrationWizard.PrepareLauncherConfig
{
    /// <summary>
    /// Edits one of the four pre/post tasks with the code of UserControlUninstallTask: the task is
    /// shown in the uninstall editor's controls and read back from the properties they set.
    /// </summary>
    public class UserControlPrePostTask : UserControlUninstallTask
    {
        private readonly Func<LauncherConfig, LauncherConfig.LauncherTask> selectTask;
        private readonly Action<GenerateConfig, LauncherConfig.LauncherTask> storeTask;

        protected UserControlPrePostTask(Func<LauncherConfig, LauncherConfig.LauncherTask> selectTask, Action<GenerateConfig, LauncherConfig.LauncherTask> storeTask)
        {
            this.selectTask = selectTask;
            this.storeTask = storeTask;
        }

        /// <summary>
        /// These methods hide the base ones rather than override them, so a caller holding the
        /// control as UserControlUninstallTask reaches the uninstall behaviour instead.
        /// </summary>
        public new void Init(LauncherConfig launcherConfig)
        {
            base.Init(new LauncherConfig { uninstallTask = selectTask(launcherConfig) });
        }

        public new void GetProperties()
        {
            GenerateConfig target = generateConfig;
            // The scratch object takes what base.GetProperties writes, so the real target's
            // uninstall properties stay untouched. The finally block restores the target even when
            // the base throws.
            generateConfig = new GenerateConfig();
            try
            {
                base.GetProperties();
                storeTask(target, GenerateConfig.Fill(new LauncherConfig.LauncherTask(), generateConfig.UninstallTaskFileName,
                    generateConfig.UninstallTaskArguments, generateConfig.UninstallTaskConditionList, generateConfig.UninstallTaskExitCodeList));
            }
            finally
            {
                generateConfig = target;
            }
        }
    }

    public class UserControlPreInstallTask : UserControlPrePostTask
    {
        public UserControlPreInstallTask() : base(x => x.preInstallTask, (config, task) => config.PreInstallTask = task)
        {
        }
    }

    public class UserControlPostInstallTask : UserControlPrePostTask
    {
        public UserControlPostInstallTask() : base(x => x.postInstallTask, (config, task) => config.PostInstallTask = task)
        {
        }
    }

    public class UserControlPreUninstallTask : UserControlPrePostTask
    {
        public UserControlPreUninstallTask() : base(x => x.preUninstallTask, (config, task) => config.PreUninstallTask = task)
        {
        }
    }

    public class UserControlPostUninstallTask : UserControlPrePostTask
    {
        public UserControlPostUninstallTask() : base(x => x.postUninstallTask, (config, task) => config.PostUninstallTask = task)
        {
        }
    }
}
