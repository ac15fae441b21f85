/*
 * Base for wizard step controls. It keeps the step type, the config, cache and SCCM services, the
 * list of commands the step offers and a skip flag. It exposes virtual Init, DoValidate, DoCancel
 * and GetTitle hooks, which StepController calls when it shows, leaves or cancels a step.
 */
namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    using Velvenor.ZenveVik.App.Common;
    using Velvenor.ZenveVik.App.Sccm;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    internal class UserControlDefault : UserControl
    {
        private List<Cmd> nextCommands;

        public UserControlDefault(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy, params Cmd[] nextCommands)
        {
            // The SCCM proxy is not checked and may be null.
            if (configManager == null)
                throw new ArgumentNullException("configManager");
            if (cacheManager == null)
                throw new ArgumentNullException("cacheManager");

            this.InitializeComponent();
            this.ConfigManager = configManager;
            this.CacheManager = cacheManager;
            this.SccmProxy = sccmProxy;

            this.StepType = stepType;

            // The setter raises OnNewCommands, but nothing is subscribed during construction,
            // because StepController wires its handler only after the factory returns the control;
            // so the initial list notifies nobody. If no commands are passed, params gives an
            // empty list.
            this.NextCommands = nextCommands.ToList();
        }

        public event NewCommands OnNewCommands;

        public StepType StepType { get; private set; }

        public string Title
        {
            get { return this.GetTitle(); }
        }

        public List<Cmd> NextCommands
        {
            get
            {
                return this.nextCommands;
            }

            // Subclasses that change their commands after being shown notify the controller
            // through this setter.
            protected set
            {
                this.nextCommands = value;

                if (this.OnNewCommands != null)
                    this.OnNewCommands(this.nextCommands);
            }
        }

        /// <summary>
        /// StepController reads this to pass over a step; going forward, a skippable step is still
        /// shown if DoValidate fails.
        /// </summary>
        public bool SkipThisStep { get; protected set; }

        protected IConfigManager ConfigManager { get; set; }

        protected ICacheManager CacheManager { get; set; }

        protected SccmProxy SccmProxy { get; set; }

        public virtual void Init()
        {
        }

        /// <summary>
        /// Called on the current step before moving forward, and on skippable steps to decide
        /// whether they must be shown; the default always succeeds.
        /// </summary>
        public virtual Status DoValidate()
        {
            return new Status(true);
        }

        public virtual void DoCancel()
        {
        }

        protected virtual string GetTitle()
        {
            return string.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private UserControlDefault()
        {
            this.SkipThisStep = false;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // UserControlDefault
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "UserControlDefault";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
