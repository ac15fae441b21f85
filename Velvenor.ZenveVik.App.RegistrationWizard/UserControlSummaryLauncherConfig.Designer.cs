namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    partial class UserControlSummaryLauncherConfig
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.labelGeneratedConfigs = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Generated config files";
            // 
            // labelGeneratedConfigs
            // 
            this.labelGeneratedConfigs.AutoSize = true;
            this.labelGeneratedConfigs.Location = new System.Drawing.Point(3, 25);
            this.labelGeneratedConfigs.Name = "labelGeneratedConfigs";
            this.labelGeneratedConfigs.Size = new System.Drawing.Size(0, 13);
            this.labelGeneratedConfigs.TabIndex = 1;
            // 
            // UserControlSummaryLauncherConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelGeneratedConfigs);
            this.Controls.Add(this.label1);
            this.Name = "UserControlSummaryLauncherConfig";
            this.Size = new System.Drawing.Size(486, 296);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelGeneratedConfigs;
    }
}
