using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Velvenor.ZenveVik.App.RegistrationWizard.PrepareLauncherConfig
{
    partial class UserControlUninstallTask
    {
        private IContainer components = null;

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
            components = new System.ComponentModel.Container();
            this.panelExitCodesUT = new System.Windows.Forms.Panel();
            this.numericUpDownExitCode = new System.Windows.Forms.NumericUpDown();
            this.buttonDeleteExitCode = new System.Windows.Forms.Button();
            this.buttonAddExitCode = new System.Windows.Forms.Button();
            this.listBoxExitCodesUT = new System.Windows.Forms.ListBox();
            this.labelExitCode = new System.Windows.Forms.Label();
            this.textBoxArgumentsUT = new System.Windows.Forms.TextBox();
            this.labelArgument = new System.Windows.Forms.Label();
            this.panelConditionsUT = new System.Windows.Forms.Panel();
            this.buttonDeleteCondition = new System.Windows.Forms.Button();
            this.checkBoxAllowed = new System.Windows.Forms.CheckBox();
            this.listViewConditionsUT = new System.Windows.Forms.ListView();
            this.columnHeaderResource = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAllowed = new System.Windows.Forms.ColumnHeader();
            this.buttonAddCondition = new System.Windows.Forms.Button();
            this.textBoxResourceUT = new System.Windows.Forms.TextBox();
            this.labelProcessname = new System.Windows.Forms.Label();
            this.labelFile = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonGroupInstallFiles = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.infoIcon = new System.Windows.Forms.PictureBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.infoToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelExitCodesUT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExitCode)).BeginInit();
            this.panelConditionsUT.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoIcon)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelExitCodesUT
            // 
            this.panelExitCodesUT.Controls.Add(this.numericUpDownExitCode);
            this.panelExitCodesUT.Controls.Add(this.buttonDeleteExitCode);
            this.panelExitCodesUT.Controls.Add(this.buttonAddExitCode);
            this.panelExitCodesUT.Controls.Add(this.listBoxExitCodesUT);
            this.panelExitCodesUT.Controls.Add(this.labelExitCode);
            this.panelExitCodesUT.Location = new System.Drawing.Point(9, 17);
            this.panelExitCodesUT.Name = "panelExitCodesUT";
            this.panelExitCodesUT.Size = new System.Drawing.Size(282, 144);
            this.panelExitCodesUT.TabIndex = 102;
            // 
            // numericUpDownExitCode
            // 
            this.numericUpDownExitCode.Location = new System.Drawing.Point(94, 6);
            this.numericUpDownExitCode.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownExitCode.Name = "numericUpDownExitCode";
            this.numericUpDownExitCode.Size = new System.Drawing.Size(100, 20);
            this.numericUpDownExitCode.TabIndex = 92;
            this.numericUpDownExitCode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NumericUpDownExitCode_KeyUp);
            // 
            // buttonDeleteExitCode
            // 
            this.buttonDeleteExitCode.Location = new System.Drawing.Point(200, 30);
            this.buttonDeleteExitCode.Name = "buttonDeleteExitCode";
            this.buttonDeleteExitCode.Size = new System.Drawing.Size(75, 23);
            this.buttonDeleteExitCode.TabIndex = 27;
            this.buttonDeleteExitCode.Text = "<Delete>";
            this.buttonDeleteExitCode.UseVisualStyleBackColor = true;
            this.buttonDeleteExitCode.Click += new System.EventHandler(this.buttonDeleteExitCode_Click);
            // 
            // buttonAddExitCode
            // 
            this.buttonAddExitCode.Location = new System.Drawing.Point(200, 4);
            this.buttonAddExitCode.Name = "buttonAddExitCode";
            this.buttonAddExitCode.Size = new System.Drawing.Size(75, 23);
            this.buttonAddExitCode.TabIndex = 26;
            this.buttonAddExitCode.Text = "<Add>";
            this.buttonAddExitCode.UseVisualStyleBackColor = true;
            this.buttonAddExitCode.Click += new System.EventHandler(this.buttonAddExitCode_Click);
            // 
            // listBoxExitCodesUT
            // 
            this.listBoxExitCodesUT.FormattingEnabled = true;
            this.listBoxExitCodesUT.Location = new System.Drawing.Point(94, 30);
            this.listBoxExitCodesUT.Name = "listBoxExitCodesUT";
            this.listBoxExitCodesUT.Size = new System.Drawing.Size(100, 108);
            this.listBoxExitCodesUT.TabIndex = 25;
            this.listBoxExitCodesUT.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listBoxExitCodesUT_KeyUp);
            // 
            // labelExitCode
            // 
            this.labelExitCode.AutoSize = true;
            this.labelExitCode.Location = new System.Drawing.Point(3, 9);
            this.labelExitCode.Name = "labelExitCode";
            this.labelExitCode.Size = new System.Drawing.Size(61, 13);
            this.labelExitCode.TabIndex = 22;
            this.labelExitCode.Text = "<ExitCode>";
            // 
            // textBoxArgumentsUT
            // 
            this.textBoxArgumentsUT.Location = new System.Drawing.Point(103, 19);
            this.textBoxArgumentsUT.Name = "textBoxArgumentsUT";
            this.textBoxArgumentsUT.Size = new System.Drawing.Size(321, 20);
            this.textBoxArgumentsUT.TabIndex = 98;
            // 
            // labelArgument
            // 
            this.labelArgument.AutoSize = true;
            this.labelArgument.Location = new System.Drawing.Point(6, 22);
            this.labelArgument.Name = "labelArgument";
            this.labelArgument.Size = new System.Drawing.Size(64, 13);
            this.labelArgument.TabIndex = 95;
            this.labelArgument.Text = "<Argument>";
            // 
            // panelConditionsUT
            // 
            this.panelConditionsUT.Controls.Add(this.buttonDeleteCondition);
            this.panelConditionsUT.Controls.Add(this.checkBoxAllowed);
            this.panelConditionsUT.Controls.Add(this.listViewConditionsUT);
            this.panelConditionsUT.Controls.Add(this.buttonAddCondition);
            this.panelConditionsUT.Controls.Add(this.textBoxResourceUT);
            this.panelConditionsUT.Controls.Add(this.labelProcessname);
            this.panelConditionsUT.Location = new System.Drawing.Point(6, 18);
            this.panelConditionsUT.Name = "panelConditionsUT";
            this.panelConditionsUT.Size = new System.Drawing.Size(535, 143);
            this.panelConditionsUT.TabIndex = 93;
            // 
            // buttonDeleteCondition
            // 
            this.buttonDeleteCondition.Location = new System.Drawing.Point(424, 54);
            this.buttonDeleteCondition.Name = "buttonDeleteCondition";
            this.buttonDeleteCondition.Size = new System.Drawing.Size(75, 23);
            this.buttonDeleteCondition.TabIndex = 6;
            this.buttonDeleteCondition.Text = "<Delete>";
            this.buttonDeleteCondition.UseVisualStyleBackColor = true;
            this.buttonDeleteCondition.Click += new System.EventHandler(this.buttonDeleteCondition_Click);
            // 
            // checkBoxAllowed
            // 
            this.checkBoxAllowed.AutoSize = true;
            this.checkBoxAllowed.Location = new System.Drawing.Point(97, 31);
            this.checkBoxAllowed.Name = "checkBoxAllowed";
            this.checkBoxAllowed.Size = new System.Drawing.Size(75, 17);
            this.checkBoxAllowed.TabIndex = 5;
            this.checkBoxAllowed.Text = "<Allowed>";
            this.checkBoxAllowed.UseVisualStyleBackColor = true;
            // 
            // listViewConditionsUT
            // 
            this.listViewConditionsUT.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderResource,
            this.columnHeaderAllowed});
            this.listViewConditionsUT.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewConditionsUT.HideSelection = false;
            this.listViewConditionsUT.Location = new System.Drawing.Point(97, 54);
            this.listViewConditionsUT.Name = "listViewConditionsUT";
            this.listViewConditionsUT.Size = new System.Drawing.Size(321, 83);
            this.listViewConditionsUT.TabIndex = 4;
            this.listViewConditionsUT.UseCompatibleStateImageBehavior = false;
            this.listViewConditionsUT.View = System.Windows.Forms.View.Details;
            this.listViewConditionsUT.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewConditionsUT_KeyUp);
            // 
            // columnHeaderResource
            // 
            this.columnHeaderResource.Text = "<Resource>";
            this.columnHeaderResource.Width = 79;
            // 
            // columnHeaderAllowed
            // 
            this.columnHeaderAllowed.Text = "<Allowed>";
            this.columnHeaderAllowed.Width = 80;
            // 
            // buttonAddCondition
            // 
            this.buttonAddCondition.Location = new System.Drawing.Point(424, 3);
            this.buttonAddCondition.Name = "buttonAddCondition";
            this.buttonAddCondition.Size = new System.Drawing.Size(75, 23);
            this.buttonAddCondition.TabIndex = 3;
            this.buttonAddCondition.Text = "<Add>";
            this.buttonAddCondition.UseVisualStyleBackColor = true;
            this.buttonAddCondition.Click += new System.EventHandler(this.buttonAddConditionUT_Click);
            // 
            // textBoxResourceUT
            // 
            this.textBoxResourceUT.Location = new System.Drawing.Point(97, 5);
            this.textBoxResourceUT.Name = "textBoxResourceUT";
            this.textBoxResourceUT.Size = new System.Drawing.Size(321, 20);
            this.textBoxResourceUT.TabIndex = 1;
            // 
            // labelProcessname
            // 
            this.labelProcessname.AutoSize = true;
            this.labelProcessname.Location = new System.Drawing.Point(0, 8);
            this.labelProcessname.Name = "labelProcessname";
            this.labelProcessname.Size = new System.Drawing.Size(83, 13);
            this.labelProcessname.TabIndex = 0;
            this.labelProcessname.Text = "<Processname>";
            // 
            // labelFile
            // 
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new System.Drawing.Point(6, 19);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(35, 13);
            this.labelFile.TabIndex = 89;
            this.labelFile.Text = "<File>";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonGroupInstallFiles);
            this.groupBox1.Controls.Add(this.labelFile);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(876, 100);
            this.groupBox1.TabIndex = 103;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Uninstall Task";
            // 
            // radioButtonGroupInstallFiles
            // 
            this.radioButtonGroupInstallFiles.AutoScroll = true;
            this.radioButtonGroupInstallFiles.BackColor = System.Drawing.SystemColors.Window;
            this.radioButtonGroupInstallFiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.radioButtonGroupInstallFiles.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.radioButtonGroupInstallFiles.Location = new System.Drawing.Point(103, 19);
            this.radioButtonGroupInstallFiles.Name = "radioButtonGroupInstallFiles";
            this.radioButtonGroupInstallFiles.Size = new System.Drawing.Size(321, 64);
            this.radioButtonGroupInstallFiles.TabIndex = 90;
            this.radioButtonGroupInstallFiles.WrapContents = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.infoIcon);
            this.groupBox2.Controls.Add(this.textBoxArgumentsUT);
            this.groupBox2.Controls.Add(this.labelArgument);
            this.groupBox2.Location = new System.Drawing.Point(3, 109);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(876, 52);
            this.groupBox2.TabIndex = 104;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Arguments";
            // 
            // infoIcon
            // 
            this.infoIcon.Image = global::Velvenor.ZenveVik.App.RegistrationWizard.Properties.Resources.info;
            this.infoIcon.Location = new System.Drawing.Point(430, 22);
            this.infoIcon.Name = "infoIcon";
            this.infoIcon.Size = new System.Drawing.Size(31, 20);
            this.infoIcon.TabIndex = 101;
            this.infoIcon.TabStop = false;
            this.infoToolTip.SetToolTip(this.infoIcon, "Bei MSI-Dateien sind die Argumente Silent [/quiet] und Log [/log] schon vorhanden." +
        "");
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.panelConditionsUT);
            this.groupBox4.Location = new System.Drawing.Point(3, 167);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(547, 168);
            this.groupBox4.TabIndex = 106;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Process-Conditions";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.panelExitCodesUT);
            this.groupBox5.Location = new System.Drawing.Point(558, 167);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(321, 168);
            this.groupBox5.TabIndex = 107;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Success Exit Codes";
            // 
            // infoToolTip
            // 
            this.infoToolTip.AutoPopDelay = 5000;
            this.infoToolTip.InitialDelay = 300;
            this.infoToolTip.IsBalloon = true;
            this.infoToolTip.ReshowDelay = 100;
            // 
            // UserControlUninstallTask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "UserControlUninstallTask";
            this.Size = new System.Drawing.Size(890, 348);
            this.panelExitCodesUT.ResumeLayout(false);
            this.panelExitCodesUT.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExitCode)).EndInit();
            this.panelConditionsUT.ResumeLayout(false);
            this.panelConditionsUT.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoIcon)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panelExitCodesUT;
        private System.Windows.Forms.ListBox listBoxExitCodesUT;
        private System.Windows.Forms.Label labelExitCode;
        private System.Windows.Forms.TextBox textBoxArgumentsUT;
        private System.Windows.Forms.Label labelArgument;
        private System.Windows.Forms.Panel panelConditionsUT;
        private System.Windows.Forms.CheckBox checkBoxAllowed;
        private System.Windows.Forms.ListView listViewConditionsUT;
        private System.Windows.Forms.ColumnHeader columnHeaderResource;
        private System.Windows.Forms.ColumnHeader columnHeaderAllowed;
        private System.Windows.Forms.Button buttonAddCondition;
        private System.Windows.Forms.TextBox textBoxResourceUT;
        private System.Windows.Forms.Label labelProcessname;
        private System.Windows.Forms.Label labelFile;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button buttonAddExitCode;
        private System.Windows.Forms.Button buttonDeleteExitCode;
        private System.Windows.Forms.Button buttonDeleteCondition;
        private System.Windows.Forms.FlowLayoutPanel radioButtonGroupInstallFiles;
        private System.Windows.Forms.PictureBox infoIcon;
        private System.Windows.Forms.ToolTip infoToolTip;
        private NumericUpDown numericUpDownExitCode;
    }
}
