namespace PrepareConfig
{
    partial class PrepareConfigForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxPackageDirectory = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelPackageDirectory = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.tabControlPrepareConfig = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // textBoxPackageDirectory
            // 
            this.textBoxPackageDirectory.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPackageDirectory.Location = new System.Drawing.Point(127, 6);
            this.textBoxPackageDirectory.Name = "textBoxPackageDirectory";
            this.textBoxPackageDirectory.Size = new System.Drawing.Size(334, 20);
            this.textBoxPackageDirectory.TabIndex = 0;
            this.textBoxPackageDirectory.TabStop = false;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(467, 3);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(33, 25);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // labelPackageDirectory
            // 
            this.labelPackageDirectory.AutoSize = true;
            this.labelPackageDirectory.Location = new System.Drawing.Point(9, 9);
            this.labelPackageDirectory.Name = "labelPackageDirectory";
            this.labelPackageDirectory.Size = new System.Drawing.Size(95, 13);
            this.labelPackageDirectory.TabIndex = 2;
            this.labelPackageDirectory.Text = "Package Directory";
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(814, 600);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(98, 22);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // tabControlPrepareConfig
            // 
            this.tabControlPrepareConfig.Location = new System.Drawing.Point(12, 34);
            this.tabControlPrepareConfig.Name = "tabControlPrepareConfig";
            this.tabControlPrepareConfig.SelectedIndex = 0;
            this.tabControlPrepareConfig.Size = new System.Drawing.Size(900, 560);
            this.tabControlPrepareConfig.TabIndex = 33;
            // 
            // PrepareConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(926, 630);
            this.Controls.Add(this.tabControlPrepareConfig);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelPackageDirectory);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxPackageDirectory);
            this.Name = "PrepareConfigForm";
            this.Text = "PrepareConfigForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxPackageDirectory;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label labelPackageDirectory;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.TabControl tabControlPrepareConfig;
    }
}
