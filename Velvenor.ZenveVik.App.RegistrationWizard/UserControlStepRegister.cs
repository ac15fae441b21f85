using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Wizard step that runs the process on its own thread and shows every state message: the
    /// launcher registration, adding collections when an application was selected, else the
    /// application registration. No command is offered while it runs, Next when it is done; the
    /// outcome is left in CacheRegister.Status for the finish step.
    /// </summary>
    internal class UserControlStepRegister : UserControlDefault
    {
        private readonly CacheRegister cache;
        private readonly AbstractAppProcess process;
        private ListBox listBoxMessages;

        public UserControlStepRegister(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy, bool registerLauncher)
            : base(stepType, configManager, cacheManager, sccmProxy)
        {
            this.listBoxMessages = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
            this.Controls.Add(this.listBoxMessages);
            this.cache = cacheManager.GetCache(CacheType.StepRegister) as CacheRegister;

            var collectionSetFactory = new CollectionSetFactory(sccmProxy, configManager);
            if (registerLauncher)
            {
                this.process = new RegisterLauncherProcess(configManager, cacheManager, sccmProxy, collectionSetFactory);
            }
            else if ((cacheManager.GetCache(CacheType.StepApplicationSelection) as CacheApplicationSelection).SelectedApplication != null)
            {
                this.process = new AddCollectionsProcess(configManager, cacheManager, sccmProxy, collectionSetFactory);
            }
            else
            {
                this.process = new RegisterApplicationProcess(configManager, cacheManager, sccmProxy, collectionSetFactory);
            }
            this.process.OnNewState += this.ProcessNewState;
        }

        public override void Init()
        {
            this.cache.Status = null;
            // The messages are handed to this control's thread through its handle.
            this.CreateHandle();
            this.NextCommands = new List<Cmd>();
            new Thread(() =>
            {
                this.process.Start(true);
                if (this.cache.Status == null)
                {
                    this.cache.Status = LanguageManager.GetString(MLExpression.ErrorLogfile);
                }
                this.NextCommands = new List<Cmd> { Cmd.Next };
            }).Start();
        }

        protected override string GetTitle()
        {
            return LanguageManager.GetString(MLExpression.RegisterStepTitle);
        }

        /// <summary>
        /// The last final state's message is the outcome.
        /// </summary>
        private void ProcessNewState(ProcessState state, string message)
        {
            if (state == ProcessState.Complete || state == ProcessState.Error || state == ProcessState.FinishedSuccessfully || state == ProcessState.FinishedWithErrors)
            {
                this.cache.Status = message;
            }
            this.BeginInvoke(new MethodInvoker(() => this.listBoxMessages.Items.Add(message)));
        }
    }
}
