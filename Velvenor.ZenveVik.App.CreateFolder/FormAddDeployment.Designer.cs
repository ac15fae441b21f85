using System.Windows.Forms;

namespace Velvenor.ZenveVik.App.CreateFolder {
  partial class FormAddDeployment {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAddDeployment));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.selectorLanguage = new System.Windows.Forms.ComboBox();
            this.selectorArchitecture = new System.Windows.Forms.ComboBox();
            this.selectorInstallType = new System.Windows.Forms.ComboBox();
            this.textBoxConfigruationName = new System.Windows.Forms.TextBox();
            this.labelLanguange = new System.Windows.Forms.Label();
            this.labelArchitecture = new System.Windows.Forms.Label();
            this.labelInstallType = new System.Windows.Forms.Label();
            this.labelConfigurationName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(222, 140);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(141, 140);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.ButtonAddClicked);
            // 
            // selectorLanguage
            // 
            this.selectorLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectorLanguage.FormattingEnabled = true;
            this.selectorLanguage.Location = new System.Drawing.Point(97, 17);
            this.selectorLanguage.Name = "selectorLanguage";
            this.selectorLanguage.Size = new System.Drawing.Size(200, 21);
            this.selectorLanguage.TabIndex = 2;
            // 
            // selectorArchitecture
            // 
            this.selectorArchitecture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectorArchitecture.FormattingEnabled = true;
            this.selectorArchitecture.Location = new System.Drawing.Point(97, 44);
            this.selectorArchitecture.Name = "selectorArchitecture";
            this.selectorArchitecture.Size = new System.Drawing.Size(200, 21);
            this.selectorArchitecture.TabIndex = 3;
            // 
            // selectorInstallType
            // 
            this.selectorInstallType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectorInstallType.FormattingEnabled = true;
            this.selectorInstallType.Location = new System.Drawing.Point(97, 71);
            this.selectorInstallType.Name = "selectorInstallType";
            this.selectorInstallType.Size = new System.Drawing.Size(200, 21);
            this.selectorInstallType.TabIndex = 4;
            // 
            // textBoxConfigruationName
            // 
            this.textBoxConfigruationName.Location = new System.Drawing.Point(97, 98);
            this.textBoxConfigruationName.Name = "textBoxConfigruationName";
            this.textBoxConfigruationName.Size = new System.Drawing.Size(200, 20);
            this.textBoxConfigruationName.TabIndex = 5;
            this.textBoxConfigruationName.TextChanged += new System.EventHandler(this.TextBoxConfigruationNameTextChanged);
            this.textBoxConfigruationName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxConfigruationNameKeyPressed);
            // 
            // labelLanguange
            // 
            this.labelLanguange.AutoSize = true;
            this.labelLanguange.Location = new System.Drawing.Point(19, 20);
            this.labelLanguange.Name = "labelLanguange";
            this.labelLanguange.Size = new System.Drawing.Size(64, 13);
            this.labelLanguange.TabIndex = 6;
            this.labelLanguange.Text = "Languange:";
            // 
            // labelArchitecture
            // 
            this.labelArchitecture.AutoSize = true;
            this.labelArchitecture.Location = new System.Drawing.Point(19, 47);
            this.labelArchitecture.Name = "labelArchitecture";
            this.labelArchitecture.Size = new System.Drawing.Size(67, 13);
            this.labelArchitecture.TabIndex = 7;
            this.labelArchitecture.Text = "Architecture:";
            // 
            // labelInstallType
            // 
            this.labelInstallType.AutoSize = true;
            this.labelInstallType.Location = new System.Drawing.Point(19, 74);
            this.labelInstallType.Name = "labelInstallType";
            this.labelInstallType.Size = new System.Drawing.Size(34, 13);
            this.labelInstallType.TabIndex = 8;
            this.labelInstallType.Text = "Type:";
            // 
            // labelConfigurationName
            // 
            this.labelConfigurationName.AutoSize = true;
            this.labelConfigurationName.Location = new System.Drawing.Point(19, 101);
            this.labelConfigurationName.Name = "labelConfigurationName";
            this.labelConfigurationName.Size = new System.Drawing.Size(72, 13);
            this.labelConfigurationName.TabIndex = 9;
            this.labelConfigurationName.Text = "Configuration:";
            // 
            // FormAddDeployment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(316, 175);
            this.Controls.Add(this.labelConfigurationName);
            this.Controls.Add(this.labelInstallType);
            this.Controls.Add(this.labelArchitecture);
            this.Controls.Add(this.labelLanguange);
            this.Controls.Add(this.textBoxConfigruationName);
            this.Controls.Add(this.selectorInstallType);
            this.Controls.Add(this.selectorArchitecture);
            this.Controls.Add(this.selectorLanguage);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddDeployment";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Deployment";
            this.ResumeLayout(false);
            this.PerformLayout();
    }

    #endregion

    private Button buttonCancel;
    private Button buttonAdd;
    private ComboBox selectorLanguage;
    private ComboBox selectorArchitecture;
    private ComboBox selectorInstallType;
    private TextBox textBoxConfigruationName;
    private Label labelLanguange;
    private Label labelArchitecture;
    private Label labelInstallType;
    private Label labelConfigurationName;
  }
}
