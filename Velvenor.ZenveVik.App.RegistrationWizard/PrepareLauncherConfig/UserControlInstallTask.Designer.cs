namespace Velvenor.ZenveVik.App.RegistrationWizard.PrepareLauncherConfig
{
    partial class UserControlInstallTask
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
            this.components = new System.ComponentModel.Container();
            this.panelConditionsIT = new System.Windows.Forms.Panel();
            this.buttonDeleteCondition = new System.Windows.Forms.Button();
            this.checkBoxAllowed = new System.Windows.Forms.CheckBox();
            this.listViewConditionsIT = new System.Windows.Forms.ListView();
            this.columnHeaderResource = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAllowed = new System.Windows.Forms.ColumnHeader();
            this.buttonAddCondition = new System.Windows.Forms.Button();
            this.textBoxResourceIT = new System.Windows.Forms.TextBox();
            this.labelProcessname = new System.Windows.Forms.Label();
            this.panelExitCodesIT = new System.Windows.Forms.Panel();
            this.numericUpDownExitCode = new System.Windows.Forms.NumericUpDown();
            this.buttonDeleteExitCode = new System.Windows.Forms.Button();
            this.buttonAddExitCode = new System.Windows.Forms.Button();
            this.listBoxExitCodesIT = new System.Windows.Forms.ListBox();
            this.labelExitCode = new System.Windows.Forms.Label();
            this.textBoxArgumentsIT = new System.Windows.Forms.TextBox();
            this.labelArgument = new System.Windows.Forms.Label();
            this.labelFile = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkedListBoxTransforms = new System.Windows.Forms.CheckedListBox();
            this.radioButtonGroupInstallFiles = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.infoIcon = new System.Windows.Forms.PictureBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkBoxCreateLocalCopy = new System.Windows.Forms.CheckBox();
            this.infoToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.checkedListBoxPatches = new System.Windows.Forms.CheckedListBox();
            this.panelConditionsIT.SuspendLayout();
            this.panelExitCodesIT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExitCode)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoIcon)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelConditionsIT
            // 
            this.panelConditionsIT.Controls.Add(this.buttonDeleteCondition);
            this.panelConditionsIT.Controls.Add(this.checkBoxAllowed);
            this.panelConditionsIT.Controls.Add(this.listViewConditionsIT);
            this.panelConditionsIT.Controls.Add(this.buttonAddCondition);
            this.panelConditionsIT.Controls.Add(this.textBoxResourceIT);
            this.panelConditionsIT.Controls.Add(this.labelProcessname);
            this.panelConditionsIT.Location = new System.Drawing.Point(11, 33);
            this.panelConditionsIT.Margin = new System.Windows.Forms.Padding(6);
            this.panelConditionsIT.Name = "panelConditionsIT";
            this.panelConditionsIT.Size = new System.Drawing.Size(981, 264);
            this.panelConditionsIT.TabIndex = 89;
            // 
            // buttonDeleteCondition
            // 
            this.buttonDeleteCondition.Location = new System.Drawing.Point(777, 100);
            this.buttonDeleteCondition.Margin = new System.Windows.Forms.Padding(6);
            this.buttonDeleteCondition.Name = "buttonDeleteCondition";
            this.buttonDeleteCondition.Size = new System.Drawing.Size(138, 42);
            this.buttonDeleteCondition.TabIndex = 6;
            this.buttonDeleteCondition.Text = "<Delete>";
            this.buttonDeleteCondition.UseVisualStyleBackColor = true;
            this.buttonDeleteCondition.Click += new System.EventHandler(this.buttonDeleteCondition_Click);
            // 
            // checkBoxAllowed
            // 
            this.checkBoxAllowed.AutoSize = true;
            this.checkBoxAllowed.Location = new System.Drawing.Point(178, 57);
            this.checkBoxAllowed.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxAllowed.Name = "checkBoxAllowed";
            this.checkBoxAllowed.Size = new System.Drawing.Size(131, 29);
            this.checkBoxAllowed.TabIndex = 5;
            this.checkBoxAllowed.Text = "<Allowed>";
            this.checkBoxAllowed.UseVisualStyleBackColor = true;
            // 
            // listViewConditionsIT
            // 
            this.listViewConditionsIT.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderResource,
            this.columnHeaderAllowed});
            this.listViewConditionsIT.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewConditionsIT.HideSelection = false;
            this.listViewConditionsIT.Location = new System.Drawing.Point(178, 100);
            this.listViewConditionsIT.Margin = new System.Windows.Forms.Padding(6);
            this.listViewConditionsIT.Name = "listViewConditionsIT";
            this.listViewConditionsIT.Size = new System.Drawing.Size(585, 150);
            this.listViewConditionsIT.TabIndex = 4;
            this.listViewConditionsIT.UseCompatibleStateImageBehavior = false;
            this.listViewConditionsIT.View = System.Windows.Forms.View.Details;
            this.listViewConditionsIT.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewConditionsIT_KeyUp);
            // 
            // columnHeaderResource
            // 
            this.columnHeaderResource.Text = "<Resource>";
            this.columnHeaderResource.Width = 76;
            // 
            // columnHeaderAllowed
            // 
            this.columnHeaderAllowed.Text = "<Allowed>";
            this.columnHeaderAllowed.Width = 84;
            // 
            // buttonAddCondition
            // 
            this.buttonAddCondition.Location = new System.Drawing.Point(777, 6);
            this.buttonAddCondition.Margin = new System.Windows.Forms.Padding(6);
            this.buttonAddCondition.Name = "buttonAddCondition";
            this.buttonAddCondition.Size = new System.Drawing.Size(138, 42);
            this.buttonAddCondition.TabIndex = 3;
            this.buttonAddCondition.Text = "<Add>";
            this.buttonAddCondition.UseVisualStyleBackColor = true;
            this.buttonAddCondition.Click += new System.EventHandler(this.buttonAddConditionIT_Click);
            // 
            // textBoxResourceIT
            // 
            this.textBoxResourceIT.Location = new System.Drawing.Point(178, 9);
            this.textBoxResourceIT.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxResourceIT.Name = "textBoxResourceIT";
            this.textBoxResourceIT.Size = new System.Drawing.Size(585, 29);
            this.textBoxResourceIT.TabIndex = 1;
            // 
            // labelProcessname
            // 
            this.labelProcessname.AutoSize = true;
            this.labelProcessname.Location = new System.Drawing.Point(0, 15);
            this.labelProcessname.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelProcessname.Name = "labelProcessname";
            this.labelProcessname.Size = new System.Drawing.Size(156, 25);
            this.labelProcessname.TabIndex = 0;
            this.labelProcessname.Text = "<Processname>";
            // 
            // panelExitCodesIT
            // 
            this.panelExitCodesIT.Controls.Add(this.numericUpDownExitCode);
            this.panelExitCodesIT.Controls.Add(this.buttonDeleteExitCode);
            this.panelExitCodesIT.Controls.Add(this.buttonAddExitCode);
            this.panelExitCodesIT.Controls.Add(this.listBoxExitCodesIT);
            this.panelExitCodesIT.Controls.Add(this.labelExitCode);
            this.panelExitCodesIT.Location = new System.Drawing.Point(17, 31);
            this.panelExitCodesIT.Margin = new System.Windows.Forms.Padding(6);
            this.panelExitCodesIT.Name = "panelExitCodesIT";
            this.panelExitCodesIT.Size = new System.Drawing.Size(548, 266);
            this.panelExitCodesIT.TabIndex = 86;
            // 
            // numericUpDownExitCode
            // 
            this.numericUpDownExitCode.Location = new System.Drawing.Point(172, 7);
            this.numericUpDownExitCode.Margin = new System.Windows.Forms.Padding(6);
            this.numericUpDownExitCode.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownExitCode.Name = "numericUpDownExitCode";
            this.numericUpDownExitCode.Size = new System.Drawing.Size(183, 29);
            this.numericUpDownExitCode.TabIndex = 89;
            this.numericUpDownExitCode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NumericUpDownExitCode_KeyUp);
            // 
            // buttonDeleteExitCode
            // 
            this.buttonDeleteExitCode.Location = new System.Drawing.Point(367, 55);
            this.buttonDeleteExitCode.Margin = new System.Windows.Forms.Padding(6);
            this.buttonDeleteExitCode.Name = "buttonDeleteExitCode";
            this.buttonDeleteExitCode.Size = new System.Drawing.Size(138, 42);
            this.buttonDeleteExitCode.TabIndex = 88;
            this.buttonDeleteExitCode.Text = "<Delete>";
            this.buttonDeleteExitCode.UseVisualStyleBackColor = true;
            this.buttonDeleteExitCode.Click += new System.EventHandler(this.buttonDeleteExitCode_Click);
            // 
            // buttonAddExitCode
            // 
            this.buttonAddExitCode.Location = new System.Drawing.Point(367, 7);
            this.buttonAddExitCode.Margin = new System.Windows.Forms.Padding(6);
            this.buttonAddExitCode.Name = "buttonAddExitCode";
            this.buttonAddExitCode.Size = new System.Drawing.Size(138, 42);
            this.buttonAddExitCode.TabIndex = 87;
            this.buttonAddExitCode.Text = "<Add>";
            this.buttonAddExitCode.UseVisualStyleBackColor = true;
            this.buttonAddExitCode.Click += new System.EventHandler(this.buttonAddExitCodeIT_Click_1);
            // 
            // listBoxExitCodesIT
            // 
            this.listBoxExitCodesIT.FormattingEnabled = true;
            this.listBoxExitCodesIT.ItemHeight = 24;
            this.listBoxExitCodesIT.Location = new System.Drawing.Point(172, 55);
            this.listBoxExitCodesIT.Margin = new System.Windows.Forms.Padding(6);
            this.listBoxExitCodesIT.Name = "listBoxExitCodesIT";
            this.listBoxExitCodesIT.Size = new System.Drawing.Size(180, 196);
            this.listBoxExitCodesIT.TabIndex = 25;
            this.listBoxExitCodesIT.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listBoxExitCodesIT_KeyUp);
            // 
            // labelExitCode
            // 
            this.labelExitCode.AutoSize = true;
            this.labelExitCode.Location = new System.Drawing.Point(6, 17);
            this.labelExitCode.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelExitCode.Name = "labelExitCode";
            this.labelExitCode.Size = new System.Drawing.Size(116, 25);
            this.labelExitCode.TabIndex = 22;
            this.labelExitCode.Text = "<ExitCode>";
            // 
            // textBoxArgumentsIT
            // 
            this.textBoxArgumentsIT.Location = new System.Drawing.Point(189, 35);
            this.textBoxArgumentsIT.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxArgumentsIT.Name = "textBoxArgumentsIT";
            this.textBoxArgumentsIT.Size = new System.Drawing.Size(585, 29);
            this.textBoxArgumentsIT.TabIndex = 79;
            // 
            // labelArgument
            // 
            this.labelArgument.AutoSize = true;
            this.labelArgument.Location = new System.Drawing.Point(11, 41);
            this.labelArgument.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelArgument.Name = "labelArgument";
            this.labelArgument.Size = new System.Drawing.Size(121, 25);
            this.labelArgument.TabIndex = 77;
            this.labelArgument.Text = "<Argument>";
            // 
            // labelFile
            // 
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new System.Drawing.Point(11, 35);
            this.labelFile.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(67, 25);
            this.labelFile.TabIndex = 76;
            this.labelFile.Text = "<File>";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panelConditionsIT);
            this.groupBox1.Location = new System.Drawing.Point(6, 544);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox1.Size = new System.Drawing.Size(1003, 310);
            this.groupBox1.TabIndex = 90;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Process-Conditions";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButtonGroupInstallFiles);
            this.groupBox3.Controls.Add(this.labelFile);
            this.groupBox3.Location = new System.Drawing.Point(6, 48);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox3.Size = new System.Drawing.Size(1606, 185);
            this.groupBox3.TabIndex = 91;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Install Task";
            // 
            // checkedListBoxTransforms
            // 
            this.checkedListBoxTransforms.FormattingEnabled = true;
            this.checkedListBoxTransforms.Location = new System.Drawing.Point(16, 31);
            this.checkedListBoxTransforms.Margin = new System.Windows.Forms.Padding(6);
            this.checkedListBoxTransforms.Name = "checkedListBoxTransforms";
            this.checkedListBoxTransforms.Size = new System.Drawing.Size(760, 134);
            this.checkedListBoxTransforms.TabIndex = 79;
            // 
            // radioButtonGroupInstallFiles
            // 
            this.radioButtonGroupInstallFiles.AutoScroll = true;
            this.radioButtonGroupInstallFiles.BackColor = System.Drawing.SystemColors.Window;
            this.radioButtonGroupInstallFiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.radioButtonGroupInstallFiles.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.radioButtonGroupInstallFiles.Location = new System.Drawing.Point(189, 35);
            this.radioButtonGroupInstallFiles.Margin = new System.Windows.Forms.Padding(6);
            this.radioButtonGroupInstallFiles.Name = "radioButtonGroupInstallFiles";
            this.radioButtonGroupInstallFiles.Size = new System.Drawing.Size(587, 116);
            this.radioButtonGroupInstallFiles.TabIndex = 78;
            this.radioButtonGroupInstallFiles.WrapContents = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.infoIcon);
            this.groupBox4.Controls.Add(this.labelArgument);
            this.groupBox4.Controls.Add(this.textBoxArgumentsIT);
            this.groupBox4.Location = new System.Drawing.Point(6, 244);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox4.Size = new System.Drawing.Size(1606, 96);
            this.groupBox4.TabIndex = 92;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Arguments";
            // 
            // infoIcon
            // 
            this.infoIcon.Image = global::Velvenor.ZenveVik.App.RegistrationWizard.Properties.Resources.info;
            this.infoIcon.Location = new System.Drawing.Point(788, 41);
            this.infoIcon.Margin = new System.Windows.Forms.Padding(6);
            this.infoIcon.Name = "infoIcon";
            this.infoIcon.Size = new System.Drawing.Size(57, 37);
            this.infoIcon.TabIndex = 121;
            this.infoIcon.TabStop = false;
            this.infoToolTip.SetToolTip(this.infoIcon, "Bei MSI-Dateien sind die Argumente Silent [/quiet] und Log [/log] schon vorhanden.");
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.panelExitCodesIT);
            this.groupBox5.Location = new System.Drawing.Point(1023, 544);
            this.groupBox5.Margin = new System.Windows.Forms.Padding(6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox5.Size = new System.Drawing.Size(589, 310);
            this.groupBox5.TabIndex = 94;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Success Exit Codes";
            // 
            // checkBoxCreateLocalCopy
            // 
            this.checkBoxCreateLocalCopy.AutoSize = true;
            this.checkBoxCreateLocalCopy.Location = new System.Drawing.Point(6, 6);
            this.checkBoxCreateLocalCopy.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxCreateLocalCopy.Name = "checkBoxCreateLocalCopy";
            this.checkBoxCreateLocalCopy.Size = new System.Drawing.Size(215, 29);
            this.checkBoxCreateLocalCopy.TabIndex = 120;
            this.checkBoxCreateLocalCopy.Text = "<CreateLocalCopy>";
            this.checkBoxCreateLocalCopy.UseVisualStyleBackColor = true;
            // 
            // infoToolTip
            // 
            this.infoToolTip.AutoPopDelay = 5000;
            this.infoToolTip.InitialDelay = 300;
            this.infoToolTip.IsBalloon = true;
            this.infoToolTip.ReshowDelay = 100;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkedListBoxTransforms);
            this.groupBox2.Location = new System.Drawing.Point(6, 349);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(800, 186);
            this.groupBox2.TabIndex = 121;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Transforms";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.checkedListBoxPatches);
            this.groupBox6.Location = new System.Drawing.Point(812, 349);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(800, 186);
            this.groupBox6.TabIndex = 122;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Patches";
            // 
            // checkedListBoxPatches
            // 
            this.checkedListBoxPatches.FormattingEnabled = true;
            this.checkedListBoxPatches.Location = new System.Drawing.Point(16, 31);
            this.checkedListBoxPatches.Margin = new System.Windows.Forms.Padding(6);
            this.checkedListBoxPatches.Name = "checkedListBoxPatches";
            this.checkedListBoxPatches.Size = new System.Drawing.Size(760, 134);
            this.checkedListBoxPatches.TabIndex = 123;
            // 
            // UserControlInstallTask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.checkBoxCreateLocalCopy);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "UserControlInstallTask";
            this.Size = new System.Drawing.Size(1634, 860);
            this.panelConditionsIT.ResumeLayout(false);
            this.panelConditionsIT.PerformLayout();
            this.panelExitCodesIT.ResumeLayout(false);
            this.panelExitCodesIT.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExitCode)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoIcon)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panelConditionsIT;
        private System.Windows.Forms.CheckBox checkBoxAllowed;
        private System.Windows.Forms.ListView listViewConditionsIT;
        private System.Windows.Forms.ColumnHeader columnHeaderResource;
        private System.Windows.Forms.ColumnHeader columnHeaderAllowed;
        private System.Windows.Forms.Button buttonAddCondition;
        private System.Windows.Forms.TextBox textBoxResourceIT;
        private System.Windows.Forms.Label labelProcessname;
        private System.Windows.Forms.Panel panelExitCodesIT;
        private System.Windows.Forms.ListBox listBoxExitCodesIT;
        private System.Windows.Forms.Label labelExitCode;
        private System.Windows.Forms.TextBox textBoxArgumentsIT;
        private System.Windows.Forms.Label labelArgument;
        private System.Windows.Forms.Label labelFile;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox checkBoxCreateLocalCopy;
        private System.Windows.Forms.Button buttonAddExitCode;
        private System.Windows.Forms.Button buttonDeleteExitCode;
        private System.Windows.Forms.Button buttonDeleteCondition;
        private System.Windows.Forms.FlowLayoutPanel radioButtonGroupInstallFiles;
        private System.Windows.Forms.PictureBox infoIcon;
        private System.Windows.Forms.ToolTip infoToolTip;
        private System.Windows.Forms.CheckedListBox checkedListBoxTransforms;
        private System.Windows.Forms.NumericUpDown numericUpDownExitCode;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckedListBox checkedListBoxPatches;
    }
}
