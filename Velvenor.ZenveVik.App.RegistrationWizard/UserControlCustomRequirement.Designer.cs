namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    partial class UserControlCustomRequirement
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
            this.labelRequirementTitle = new System.Windows.Forms.Label();
            this.selectorRequirementValue = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelRequirementTitle
            // 
            this.labelRequirementTitle.AutoSize = true;
            this.labelRequirementTitle.Location = new System.Drawing.Point(0, 4);
            this.labelRequirementTitle.Margin = new System.Windows.Forms.Padding(0);
            this.labelRequirementTitle.Name = "requirementTitleLabel";
            this.labelRequirementTitle.Size = new System.Drawing.Size(114, 13);
            this.labelRequirementTitle.TabIndex = 0;
            this.labelRequirementTitle.Text = "[requirementTitleLabel]";
            // 
            // selectorRequirementValue
            // 
            this.selectorRequirementValue.FormattingEnabled = true;
            this.selectorRequirementValue.Location = new System.Drawing.Point(139, 0);
            this.selectorRequirementValue.Name = "requirementValueSelector";
            this.selectorRequirementValue.Size = new System.Drawing.Size(305, 21);
            this.selectorRequirementValue.TabIndex = 1;
            // 
            // UserControlCustomRequirement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.selectorRequirementValue);
            this.Controls.Add(this.labelRequirementTitle);
            this.Name = "UserControlCustomRequirement";
            this.Size = new System.Drawing.Size(456, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelRequirementTitle;
        private System.Windows.Forms.ComboBox selectorRequirementValue;
    }
}
