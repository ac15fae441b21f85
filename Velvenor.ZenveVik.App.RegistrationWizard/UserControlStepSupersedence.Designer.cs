namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    partial class UserControlStepSupersedence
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gridValidApps = new System.Windows.Forms.DataGridView();
            this.gridColumnSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.gridColumnApplication = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColumnUninstall = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.labelValidApps = new System.Windows.Forms.Label();
            this.labelInvalidApps = new System.Windows.Forms.Label();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.gridInvalidApps = new System.Windows.Forms.DataGridView();
            this.gridColumnApp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelNoApps = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridValidApps)).BeginInit();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridInvalidApps)).BeginInit();
            this.SuspendLayout();
            // 
            // gridValidApps
            // 
            this.gridValidApps.AllowUserToAddRows = false;
            this.gridValidApps.AllowUserToDeleteRows = false;
            this.gridValidApps.AllowUserToResizeColumns = false;
            this.gridValidApps.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.gridValidApps.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridValidApps.BackgroundColor = System.Drawing.SystemColors.Menu;
            this.gridValidApps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridValidApps.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gridValidApps.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridValidApps.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridValidApps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridValidApps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gridColumnSelect,
            this.gridColumnApplication,
            this.gridColumnUninstall});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridValidApps.DefaultCellStyle = dataGridViewCellStyle3;
            this.gridValidApps.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridValidApps.EnableHeadersVisualStyles = false;
            this.gridValidApps.Location = new System.Drawing.Point(0, 75);
            this.gridValidApps.MultiSelect = false;
            this.gridValidApps.Name = "gridValidApps";
            this.gridValidApps.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.gridValidApps.RowHeadersVisible = false;
            this.gridValidApps.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridValidApps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridValidApps.Size = new System.Drawing.Size(793, 182);
            this.gridValidApps.TabIndex = 0;
            // 
            // gridColumnSelect
            // 
            this.gridColumnSelect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.gridColumnSelect.DataPropertyName = "Supersed";
            this.gridColumnSelect.FillWeight = 15.22843F;
            this.gridColumnSelect.HeaderText = "";
            this.gridColumnSelect.Name = "gridColumnSelect";
            this.gridColumnSelect.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.gridColumnSelect.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.gridColumnSelect.Width = 60;
            // 
            // gridColumnApplication
            // 
            this.gridColumnApplication.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gridColumnApplication.DataPropertyName = "ProductName";
            dataGridViewCellStyle4.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.gridColumnApplication.DefaultCellStyle = dataGridViewCellStyle4;
            this.gridColumnApplication.FillWeight = 142.3858F;
            this.gridColumnApplication.HeaderText = "App";
            this.gridColumnApplication.Name = "gridColumnApplication";
            this.gridColumnApplication.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // gridColumnUninstall
            // 
            this.gridColumnUninstall.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.gridColumnUninstall.DataPropertyName = "Uninstall";
            this.gridColumnUninstall.FillWeight = 142.3858F;
            this.gridColumnUninstall.HeaderText = "Uni";
            this.gridColumnUninstall.Name = "gridColumnUninstall";
            this.gridColumnUninstall.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.gridColumnUninstall.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.gridColumnUninstall.Width = 80;
            // 
            // labelValidApps
            // 
            this.labelValidApps.AutoSize = true;
            this.labelValidApps.Location = new System.Drawing.Point(3, 11);
            this.labelValidApps.Name = "labelValidApps";
            this.labelValidApps.Size = new System.Drawing.Size(64, 13);
            this.labelValidApps.TabIndex = 1;
            this.labelValidApps.Text = "lblValidApps";
            // 
            // labelInvalidApps
            // 
            this.labelInvalidApps.AutoSize = true;
            this.labelInvalidApps.Location = new System.Drawing.Point(3, 9);
            this.labelInvalidApps.Name = "labelInvalidApps";
            this.labelInvalidApps.Size = new System.Drawing.Size(72, 13);
            this.labelInvalidApps.TabIndex = 2;
            this.labelInvalidApps.Text = "lblInvalidApps";
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelValidApps);
            this.panelTop.Controls.Add(this.gridValidApps);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(793, 257);
            this.panelTop.TabIndex = 3;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.gridInvalidApps);
            this.panelBottom.Controls.Add(this.labelInvalidApps);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBottom.Location = new System.Drawing.Point(0, 257);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(793, 238);
            this.panelBottom.TabIndex = 4;
            // 
            // gridInvalidApps
            // 
            this.gridInvalidApps.AllowUserToAddRows = false;
            this.gridInvalidApps.AllowUserToDeleteRows = false;
            this.gridInvalidApps.AllowUserToResizeColumns = false;
            this.gridInvalidApps.AllowUserToResizeRows = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.gridInvalidApps.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.gridInvalidApps.BackgroundColor = System.Drawing.SystemColors.Menu;
            this.gridInvalidApps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridInvalidApps.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gridInvalidApps.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridInvalidApps.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gridInvalidApps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridInvalidApps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gridColumnApp});
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridInvalidApps.DefaultCellStyle = dataGridViewCellStyle7;
            this.gridInvalidApps.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridInvalidApps.EnableHeadersVisualStyles = false;
            this.gridInvalidApps.Location = new System.Drawing.Point(0, 56);
            this.gridInvalidApps.MultiSelect = false;
            this.gridInvalidApps.Name = "gridInvalidApps";
            this.gridInvalidApps.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.gridInvalidApps.RowHeadersVisible = false;
            this.gridInvalidApps.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridInvalidApps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridInvalidApps.Size = new System.Drawing.Size(793, 182);
            this.gridInvalidApps.TabIndex = 3;
            // 
            // gridColumnApp
            // 
            this.gridColumnApp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gridColumnApp.DataPropertyName = "ProductName";
            dataGridViewCellStyle8.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.gridColumnApp.DefaultCellStyle = dataGridViewCellStyle8;
            this.gridColumnApp.FillWeight = 142.3858F;
            this.gridColumnApp.HeaderText = "App";
            this.gridColumnApp.Name = "gridColumnApp";
            this.gridColumnApp.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // labelNoApps
            // 
            this.labelNoApps.AutoSize = true;
            this.labelNoApps.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNoApps.Location = new System.Drawing.Point(0, 495);
            this.labelNoApps.Name = "labelNoApps";
            this.labelNoApps.Padding = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.labelNoApps.Size = new System.Drawing.Size(65, 23);
            this.labelNoApps.TabIndex = 5;
            this.labelNoApps.Text = "lblNoApps";
            // 
            // UserControlStepSupersedence
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelNoApps);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.Name = "UserControlStepSupersedence";
            this.Size = new System.Drawing.Size(793, 649);
            ((System.ComponentModel.ISupportInitialize)(this.gridValidApps)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridInvalidApps)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView gridValidApps;
        private System.Windows.Forms.Label labelValidApps;
        private System.Windows.Forms.Label labelInvalidApps;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.DataGridViewCheckBoxColumn gridColumnSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColumnApplication;
        private System.Windows.Forms.DataGridViewCheckBoxColumn gridColumnUninstall;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.DataGridView gridInvalidApps;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColumnApp;
        private System.Windows.Forms.Label labelNoApps;
    }
}
