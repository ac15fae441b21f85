namespace Velvenor.ZenveVik.App.CreateFolder
{
    partial class CreateFolderForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateFolderForm));
            this.buttonCreateFolders = new System.Windows.Forms.Button();
            this.labelManufacturer = new System.Windows.Forms.Label();
            this.labelProductName = new System.Windows.Forms.Label();
            this.labelProductVersion = new System.Windows.Forms.Label();
            this.labelPackageVersion = new System.Windows.Forms.Label();
            this.textBoxManufacturer = new System.Windows.Forms.TextBox();
            this.textBoxProductName = new System.Windows.Forms.TextBox();
            this.textBoxProductVersion = new System.Windows.Forms.TextBox();
            this.textBoxPackageVersion = new System.Windows.Forms.TextBox();
            this.buttonDeleteDeployment = new System.Windows.Forms.Button();
            this.listViewDeploymentTypes = new System.Windows.Forms.ListView();
            this.columnHeaderLanguage = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderArchitecture = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderConfiguration = new System.Windows.Forms.ColumnHeader();
            this.buttonAddDeployment = new System.Windows.Forms.Button();
            this.groupBoxDeploymentTypes = new System.Windows.Forms.GroupBox();
            this.labelRootPath = new System.Windows.Forms.Label();
            this.selectorRootPath = new System.Windows.Forms.ComboBox();
            this.groupBoxDeploymentTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCreateFolders
            // 
            this.buttonCreateFolders.Location = new System.Drawing.Point(211, 372);
            this.buttonCreateFolders.Name = "buttonCreateFolders";
            this.buttonCreateFolders.Size = new System.Drawing.Size(186, 23);
            this.buttonCreateFolders.TabIndex = 0;
            this.buttonCreateFolders.Text = "Create Folders";
            this.buttonCreateFolders.UseVisualStyleBackColor = true;
            this.buttonCreateFolders.Click += new System.EventHandler(this.ButtonCreateFoldersClicked);
            // 
            // labelManufacturer
            // 
            this.labelManufacturer.AutoSize = true;
            this.labelManufacturer.Location = new System.Drawing.Point(12, 57);
            this.labelManufacturer.Name = "labelManufacturer";
            this.labelManufacturer.Size = new System.Drawing.Size(73, 13);
            this.labelManufacturer.TabIndex = 1;
            this.labelManufacturer.Text = "Manufacturer:";
            // 
            // labelProductName
            // 
            this.labelProductName.AutoSize = true;
            this.labelProductName.Location = new System.Drawing.Point(12, 83);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(78, 13);
            this.labelProductName.TabIndex = 2;
            this.labelProductName.Text = "Product Name:";
            // 
            // labelProductVersion
            // 
            this.labelProductVersion.AutoSize = true;
            this.labelProductVersion.Location = new System.Drawing.Point(12, 109);
            this.labelProductVersion.Name = "labelProductVersion";
            this.labelProductVersion.Size = new System.Drawing.Size(85, 13);
            this.labelProductVersion.TabIndex = 3;
            this.labelProductVersion.Text = "Product Version:";
            // 
            // labelPackageVersion
            // 
            this.labelPackageVersion.AutoSize = true;
            this.labelPackageVersion.Location = new System.Drawing.Point(12, 135);
            this.labelPackageVersion.Name = "labelPackageVersion";
            this.labelPackageVersion.Size = new System.Drawing.Size(91, 13);
            this.labelPackageVersion.TabIndex = 4;
            this.labelPackageVersion.Text = "Package Version:";
            // 
            // textBoxManufacturer
            // 
            this.textBoxManufacturer.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textBoxManufacturer.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxManufacturer.Location = new System.Drawing.Point(115, 54);
            this.textBoxManufacturer.Name = "textBoxManufacturer";
            this.textBoxManufacturer.Size = new System.Drawing.Size(274, 20);
            this.textBoxManufacturer.TabIndex = 5;
            this.textBoxManufacturer.TextChanged += new System.EventHandler(this.InputTextBoxTextChanged);
            this.textBoxManufacturer.Enter += new System.EventHandler(this.TextBoxManufacturerEnter);
            this.textBoxManufacturer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InputTextBoxKeyPress);
            // 
            // textBoxProductName
            // 
            this.textBoxProductName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textBoxProductName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxProductName.Location = new System.Drawing.Point(115, 80);
            this.textBoxProductName.Name = "textBoxProductName";
            this.textBoxProductName.Size = new System.Drawing.Size(274, 20);
            this.textBoxProductName.TabIndex = 6;
            this.textBoxProductName.TextChanged += new System.EventHandler(this.InputTextBoxTextChanged);
            this.textBoxProductName.Enter += new System.EventHandler(this.TextBoxProductNameEnter);
            this.textBoxProductName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InputTextBoxKeyPress);
            // 
            // textBoxProductVersion
            // 
            this.textBoxProductVersion.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textBoxProductVersion.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxProductVersion.Location = new System.Drawing.Point(115, 106);
            this.textBoxProductVersion.Name = "textBoxProductVersion";
            this.textBoxProductVersion.Size = new System.Drawing.Size(274, 20);
            this.textBoxProductVersion.TabIndex = 7;
            this.textBoxProductVersion.TextChanged += new System.EventHandler(this.InputTextBoxTextChanged);
            this.textBoxProductVersion.Enter += new System.EventHandler(this.TextBoxProductVersionEnter);
            this.textBoxProductVersion.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InputTextBoxKeyPress);
            // 
            // textBoxPackageVersion
            // 
            this.textBoxPackageVersion.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textBoxPackageVersion.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxPackageVersion.Location = new System.Drawing.Point(115, 132);
            this.textBoxPackageVersion.Name = "textBoxPackageVersion";
            this.textBoxPackageVersion.Size = new System.Drawing.Size(274, 20);
            this.textBoxPackageVersion.TabIndex = 8;
            this.textBoxPackageVersion.TextChanged += new System.EventHandler(this.InputTextBoxTextChanged);
            this.textBoxPackageVersion.Enter += new System.EventHandler(this.TextBoxPackageVersionEnter);
            this.textBoxPackageVersion.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InputTextBoxKeyPress);
            // 
            // buttonDeleteDeployment
            // 
            this.buttonDeleteDeployment.Location = new System.Drawing.Point(87, 162);
            this.buttonDeleteDeployment.Name = "buttonDeleteDeployment";
            this.buttonDeleteDeployment.Size = new System.Drawing.Size(75, 23);
            this.buttonDeleteDeployment.TabIndex = 15;
            this.buttonDeleteDeployment.Text = "Delete";
            this.buttonDeleteDeployment.UseVisualStyleBackColor = true;
            this.buttonDeleteDeployment.Click += new System.EventHandler(this.ButtonDeleteDeploymentClicked);
            // 
            // listViewDeploymentTypes
            // 
            this.listViewDeploymentTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderLanguage,
            this.columnHeaderArchitecture,
            this.columnHeaderType,
            this.columnHeaderConfiguration});
            this.listViewDeploymentTypes.FullRowSelect = true;
            this.listViewDeploymentTypes.Location = new System.Drawing.Point(6, 19);
            this.listViewDeploymentTypes.Name = "listViewDeploymentTypes";
            this.listViewDeploymentTypes.Size = new System.Drawing.Size(371, 137);
            this.listViewDeploymentTypes.TabIndex = 14;
            this.listViewDeploymentTypes.UseCompatibleStateImageBehavior = false;
            this.listViewDeploymentTypes.View = System.Windows.Forms.View.Details;
            this.listViewDeploymentTypes.SelectedIndexChanged += new System.EventHandler(this.ListViewDeploymentTypesSelectedIndexChanged);
            // 
            // columnHeaderLanguage
            // 
            this.columnHeaderLanguage.Text = "Language";
            // 
            // columnHeaderArchitecture
            // 
            this.columnHeaderArchitecture.Text = "Architecture";
            this.columnHeaderArchitecture.Width = 70;
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Type";
            // 
            // columnHeaderConfiguration
            // 
            this.columnHeaderConfiguration.Text = "Configuration";
            this.columnHeaderConfiguration.Width = 170;
            // 
            // buttonAddDeployment
            // 
            this.buttonAddDeployment.Location = new System.Drawing.Point(6, 162);
            this.buttonAddDeployment.Name = "buttonAddDeployment";
            this.buttonAddDeployment.Size = new System.Drawing.Size(75, 23);
            this.buttonAddDeployment.TabIndex = 13;
            this.buttonAddDeployment.Text = "Add ...";
            this.buttonAddDeployment.UseVisualStyleBackColor = true;
            this.buttonAddDeployment.Click += new System.EventHandler(this.ButtonAddDeploymentClicked);
            // 
            // groupBoxDeploymentTypes
            // 
            this.groupBoxDeploymentTypes.Controls.Add(this.listViewDeploymentTypes);
            this.groupBoxDeploymentTypes.Controls.Add(this.buttonAddDeployment);
            this.groupBoxDeploymentTypes.Controls.Add(this.buttonDeleteDeployment);
            this.groupBoxDeploymentTypes.Location = new System.Drawing.Point(12, 173);
            this.groupBoxDeploymentTypes.Name = "groupBoxDeploymentTypes";
            this.groupBoxDeploymentTypes.Size = new System.Drawing.Size(382, 193);
            this.groupBoxDeploymentTypes.TabIndex = 17;
            this.groupBoxDeploymentTypes.TabStop = false;
            this.groupBoxDeploymentTypes.Text = "Deployment Types";
            // 
            // labelRootPath
            // 
            this.labelRootPath.AutoSize = true;
            this.labelRootPath.Location = new System.Drawing.Point(9, 15);
            this.labelRootPath.Name = "labelRootPath";
            this.labelRootPath.Size = new System.Drawing.Size(97, 13);
            this.labelRootPath.TabIndex = 18;
            this.labelRootPath.Text = "Deployment Share:";
            // 
            // selectorRootPath
            // 
            this.selectorRootPath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectorRootPath.FormattingEnabled = true;
            this.selectorRootPath.Location = new System.Drawing.Point(115, 12);
            this.selectorRootPath.Name = "selectorRootPath";
            this.selectorRootPath.Size = new System.Drawing.Size(274, 21);
            this.selectorRootPath.TabIndex = 19;
            // 
            // CreateFolderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 405);
            this.Controls.Add(this.selectorRootPath);
            this.Controls.Add(this.labelRootPath);
            this.Controls.Add(this.groupBoxDeploymentTypes);
            this.Controls.Add(this.textBoxPackageVersion);
            this.Controls.Add(this.textBoxProductVersion);
            this.Controls.Add(this.textBoxProductName);
            this.Controls.Add(this.textBoxManufacturer);
            this.Controls.Add(this.labelPackageVersion);
            this.Controls.Add(this.labelProductVersion);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.labelManufacturer);
            this.Controls.Add(this.buttonCreateFolders);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateFolderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Folders";
            this.groupBoxDeploymentTypes.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonCreateFolders;
        private System.Windows.Forms.Label labelManufacturer;
        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.Label labelProductVersion;
        private System.Windows.Forms.Label labelPackageVersion;
        private System.Windows.Forms.TextBox textBoxManufacturer;
        private System.Windows.Forms.TextBox textBoxProductName;
        private System.Windows.Forms.TextBox textBoxProductVersion;
        private System.Windows.Forms.TextBox textBoxPackageVersion;
        private System.Windows.Forms.Button buttonDeleteDeployment;
        private System.Windows.Forms.ListView listViewDeploymentTypes;
        private System.Windows.Forms.ColumnHeader columnHeaderLanguage;
        private System.Windows.Forms.ColumnHeader columnHeaderArchitecture;
        private System.Windows.Forms.ColumnHeader columnHeaderType;
        private System.Windows.Forms.ColumnHeader columnHeaderConfiguration;
        private System.Windows.Forms.Button buttonAddDeployment;
        private System.Windows.Forms.GroupBox groupBoxDeploymentTypes;
        private System.Windows.Forms.Label labelRootPath;
        private System.Windows.Forms.ComboBox selectorRootPath;
    }
}
