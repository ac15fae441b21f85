/*
 * Final step that shows a waiting message and, when the register step's cache holds a status text,
 * shows that text instead. It passes no commands to the base, so its command list is empty.
 */
namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using log4net;

    using Velvenor.ZenveVik.App.Common;
    using Velvenor.ZenveVik.App.Sccm;

    internal class UserControlStepFinish : UserControlDefault
    {
        public UserControlStepFinish(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy)
            : base(stepType, configManager, cacheManager, sccmProxy)
        {
            InitializeComponent();

            var cacheRegister = cacheManager.GetCache(CacheType.StepRegister) as CacheRegister;

            // The waiting message is set first, so a non-null status from the register cache
            // replaces it.
            SetLanguage();

            if (cacheRegister.Status != null)
            {
                labelMessage.Text = cacheRegister.Status;
            }
        }

        protected override string GetTitle()
        {
            return LanguageManager.GetString(MLExpression.CAPTION_INSTALLING);
        }

        private void SetLanguage()
        {
            labelMessage.Text = LanguageManager.GetString(MLExpression.MSG_WAIT_INSTALLING);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components = null;
        private Label labelMessage;

        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // lblMessage
            //
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(14, 10);
            this.labelMessage.Name = "lblMessage";
            this.labelMessage.Size = new System.Drawing.Size(60, 13);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "lblMessage";
            //
            // UserControlStepFinish
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelMessage);
            this.Name = "UserControlStepFinish";
            this.Size = new System.Drawing.Size(155, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
