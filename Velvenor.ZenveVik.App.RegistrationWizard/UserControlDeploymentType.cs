/*
 * A Windows Forms page that shows one deployment configuration and lets the user change it. The
 * constructor builds the controls, localizes their captions and then fills them from the config.
 * Script and Msi configs get install and uninstall commands plus registry detection fields, and
 * every other type gets a fast-network option. All types share requirement controls that are built
 * at load time from enums, the language list and the stored custom requirements. DoValidate checks
 * the fields and marks errors, and GetDeploymentType copies the control state back onto the config
 * the page was created with.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;
using CustomRequirement = Velvenor.ZenveVik.App.Common.CustomRequirement;
using RegistryDetectionMethod = Velvenor.ZenveVik.App.Common.RegistryDetectionMethod;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Wizard page that edits one deployment config in place. The constructor loads the values into
    /// the controls, and GetDeploymentType writes them back.
    /// </summary>
    class UserControlDeploymentType : UserControl
    {
        /// <summary>
        /// Shared by every instance, and used only by the nested ComboBoxItem when a localized
        /// option name cannot be resolved.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The single config object this page reads at load and mutates in GetDeploymentType. Its
        /// Type decides which cast is taken and which fields are shown.
        /// </summary>
        private AbstractDeploymentConfig deploymentConfig;
        /// <summary>
        /// Every language code offered as a checkbox. It is enumerated once, in
        /// LoadLanguageCheckBoxes.
        /// </summary>
        private IEnumerable<string> languages;

        /// <summary>
        /// Owns the ErrorProvider and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label labelSetupRoutineType;
        private GroupBox groupBoxPrograms;
        private TextBox textBoxUninstallCommand;
        private TextBox textBoxInstallCommand;
        private Label labelInstallCommand;
        private Label labelUninstallCommand;
        private CheckBox checkBoxRunAs32bitOn64bit;
        private GroupBox groupBoxDetectionMethod;
        private TextBox textBoxRegistryKey;
        private Label labelRegistryKey;
        private Label labelValue;
        private Label labelValueKind;
        private Label labelRegistryValueName;
        private ComboBox selectorValueKind;
        private TextBox textBoxValueName;
        private TextBox textBoxValue;
        private GroupBox groupBoxRequirements;
        /// <summary>
        /// Holds one radio button per PrimaryDeviceCondition member, and GetDeploymentType casts
        /// every child to RadioButton.
        /// </summary>
        private FlowLayoutPanel flowLayoutPanelPrimaryDeivce;
        private FlowLayoutPanel flowLayoutPanelArchitecture;
        /// <summary>
        /// Children must all be CheckBoxes, because ValidateLanguage,
        /// LanguageSelectionMethodChanged and GetDeploymentType cast each child directly, and any
        /// other control type would throw InvalidCastException.
        /// </summary>
        private FlowLayoutPanel flowLayoutPanelLanguage;
        /// <summary>
        /// Shows the per-control error icons set during validation. An empty message removes an
        /// icon.
        /// </summary>
        private ErrorProvider errorProvider;
        private RadioButton radioButtonSpecLanguage;
        private RadioButton radioButtonMultiLanguage;
        private Panel panelLanguage;
        private Panel panelTop;
        private Label labelWarning;
        private PictureBox imageWarning;
        private Panel panelRequirements;
        /// <summary>
        /// Filled with one UserControlCustomRequirement per stored custom requirement, and read
        /// back the same way.
        /// </summary>
        private FlowLayoutPanel flowLayoutPanelCustomReq;
        private FlowLayoutPanel flowLayoutPanelRequirements;
        private GroupBox groupBoxDeploymentOptions;
        private Label labelDeploymentOptions;
        private ComboBox selectorDeploymentOptions;

        public UserControlDeploymentType(AbstractDeploymentConfig deploymentConfig, IEnumerable<string> languages)
        {
            // This must come first, since SetLang and InitDeploymentType both write into controls
            // it creates.
            InitializeComponent();

            this.deploymentConfig = deploymentConfig;
            this.languages = languages;

            this.SetLang();

            this.InitDeploymentType();
        }

        /// <summary>
        /// Besides returning the result, this sets or clears the error markers on the inspected
        /// controls. The failure message names the deployment type by its DisplayName.
        /// </summary>
        public Status DoValidate()
        {
            Status status;

            if (this.InputControlsAreValid())
            {
                // A passing result carries no message, and only the failure branch builds the
                // localized text.
                status = new Status(true);
            }
            else
            {
                status = new Status(false, string.Format(LanguageManager.GetString(MLExpression.SetupRoutineAction), this.deploymentConfig.DisplayName));
            }

            return status;
        }

        /// <summary>
        /// Writes the control values into the same config instance passed to the constructor and
        /// returns it. Calling it again overwrites the same object.
        /// </summary>
        public AbstractDeploymentConfig GetDeploymentType()
        {
            // This Msi/Script test appears in InitDeploymentType and InputControlsAreValid
            // as well. Those types are treated as ScriptDeploymentConfig and every other type as
            // AppVDeploymentConfig, so all three checks must stay in sync.
            if ((deploymentConfig.Type == DeploymentConfigType.Msi) || (deploymentConfig.Type == DeploymentConfigType.Script))
            {
                var scriptDeploymentConfig = this.deploymentConfig as ScriptDeploymentConfig;
                // Command texts are stored exactly as typed, with no trimming, even though
                // validation ignores surrounding whitespace.
                scriptDeploymentConfig.InstallationProgram = this.textBoxInstallCommand.Text;
                scriptDeploymentConfig.UninstallProgram = this.textBoxUninstallCommand.Text;
                scriptDeploymentConfig.RunProgramAs32BitProcess = this.checkBoxRunAs32bitOn64bit.Checked;

                // If the detection method is not a registry one, the detection fields on the page
                // are not written and the existing method stays as it was.
                var registryDetectionMethod = scriptDeploymentConfig.DetectionMethod as RegistryDetectionMethod;
                if (registryDetectionMethod != null)
                {
                    registryDetectionMethod.Key = this.textBoxRegistryKey.Text;
                    registryDetectionMethod.ValueName = this.textBoxValueName.Text;
                    registryDetectionMethod.Value = this.textBoxValue.Text;
                    // The selector holds only the RegistryValueKind members added in
                    // InitDeploymentType, so its text is an enum name that Enum.Parse maps back.
                    registryDetectionMethod.ValueKind = (Microsoft.Win32.RegistryValueKind)Enum.Parse(typeof(Microsoft.Win32.RegistryValueKind), this.selectorValueKind.Text);
                    // This assigns back the same instance read above, whose fields were already
                    // edited in place.
                    scriptDeploymentConfig.DetectionMethod = registryDetectionMethod;
                }
            }
            else
            {
                var appvDeploymentConfig = this.deploymentConfig as AppVDeploymentConfig;
                // The selected item is one of the ComboBoxItem wrappers added at load, so the enum
                // value comes from the object and not from its localized text.
                var deploymentOptionFastNetwork = this.selectorDeploymentOptions.SelectedItem as ComboBoxItem;
                appvDeploymentConfig.DeploymentOptionFastNetwork = deploymentOptionFastNetwork.DeploymentOptionFastNetwork;
            }

            // The panel holds only the radio buttons from LoadArchitectureSelection. If none is
            // checked, the stored architecture is left unchanged.
            foreach (RadioButton option in this.flowLayoutPanelArchitecture.Controls)
            {
                if (option.Checked)
                {
                    // Tag holds the enum value boxed in LoadArchitectureSelection, so the cast
                    // unboxes it without parsing the display text.
                    this.deploymentConfig.Requirements.Architecture = (Architecture)option.Tag;
                    break;
                }
            }

            // Radio buttons sharing one parent form a group, so at most one is checked and the
            // loop stops at it.
            foreach (RadioButton option in this.flowLayoutPanelPrimaryDeivce.Controls)
            {
                if (option.Checked)
                {
                    this.deploymentConfig.Requirements.PrimaryDeviceCondition = (PrimaryDeviceCondition)option.Tag;
                    break;
                }
            }

            // The box text is the language code itself, so the set holds codes. The HashSet drops
            // duplicates from the language list.
            var selectedLanguages = new HashSet<string>();
            // Ticked boxes are collected even if the panel is disabled, but switching to
            // multi-language has already unticked them all.
            foreach (CheckBox option in this.flowLayoutPanelLanguage.Controls)
            {
                if (option.Checked)
                {
                    selectedLanguages.Add(option.Text);
                }
            }

            this.deploymentConfig.Requirements.Iso639LanguageCodes = selectedLanguages;

            var selectedCustomReqs = new HashSet<CustomRequirement>();
            // Only custom requirement controls contribute. Any other child control is ignored.
            foreach (Control uc in this.flowLayoutPanelCustomReq.Controls)
            {
                var customReq = uc as UserControlCustomRequirement;
                if (customReq != null)
                {
                    // Each control builds its requirement from its own inputs. Results equal under
                    // CustomRequirement's equality collapse into one entry.
                    selectedCustomReqs.Add(customReq.GetRequirement());
                }
            }

            // The requirement collections are replaced, not merged, so anything not currently
            // shown is dropped.
            this.deploymentConfig.Requirements.CustomRequirements = selectedCustomReqs;

            return this.deploymentConfig;
        }

        /// <summary>
        /// Fills the header and warning, shows the type-specific group and fills it, then builds
        /// the requirement controls that every type shares.
        /// </summary>
        private void InitDeploymentType()
        {
            // SetLang runs first in the constructor, so this formats the localized header with the
            // deployment type. If the order were swapped, the designer text would be formatted and
            // then overwritten. A second call would format text that is already formatted.
            this.labelSetupRoutineType.Text = string.Format(this.labelSetupRoutineType.Text, this.deploymentConfig.Type);
            // A null warning shows as an empty label, and the icon is hidden whenever there is no
            // warning text.
            this.labelWarning.Text = string.IsNullOrEmpty(this.deploymentConfig.Warning) ? string.Empty : this.deploymentConfig.Warning;
            this.imageWarning.Visible = !string.IsNullOrEmpty(this.deploymentConfig.Warning);

            if ((deploymentConfig.Type == DeploymentConfigType.Msi) || (deploymentConfig.Type == DeploymentConfigType.Script))
            {
                // The groups are docked Top, so a hidden group takes no space and the ones below
                // move up.
                this.groupBoxPrograms.Visible = true;
                this.groupBoxDetectionMethod.Visible = true;
                this.groupBoxDeploymentOptions.Visible = false;

                ScriptDeploymentConfig scriptDeploymentConfig = this.deploymentConfig as ScriptDeploymentConfig;
                this.textBoxInstallCommand.Text = scriptDeploymentConfig.InstallationProgram;
                this.textBoxUninstallCommand.Text = scriptDeploymentConfig.UninstallProgram;
                this.checkBoxRunAs32bitOn64bit.Checked = scriptDeploymentConfig.RunProgramAs32BitProcess;

                // Only these two kinds are offered. Insertion order makes String index 0 and DWord
                // index 1.
                this.selectorValueKind.Items.Add(Microsoft.Win32.RegistryValueKind.String);
                this.selectorValueKind.Items.Add(Microsoft.Win32.RegistryValueKind.DWord);
                // String is the default kind, used when the config has no registry detection
                // method.
                this.selectorValueKind.SelectedIndex = 0;

                var registryDetectionMethod = scriptDeploymentConfig.DetectionMethod as RegistryDetectionMethod;
                if (registryDetectionMethod != null)
                {
                    this.textBoxRegistryKey.Text = registryDetectionMethod.Key;
                    this.textBoxValueName.Text = registryDetectionMethod.ValueName;
                    this.textBoxValue.Text = registryDetectionMethod.Value;
                    // This selects the entry whose text starts with the stored kind name,
                    // replacing the default chosen above.
                    this.selectorValueKind.SelectedIndex = this.selectorValueKind.FindString(registryDetectionMethod.ValueKind.ToString());
                }
            }
            else
            {
                this.groupBoxPrograms.Visible = false;
                this.groupBoxDetectionMethod.Visible = false;
                this.groupBoxDeploymentOptions.Visible = true;

                var appvDeploymentConfig = this.deploymentConfig as AppVDeploymentConfig;
                // Enum.GetValues yields the members in order of their underlying values, so the
                // dropdown lists them in that order, one wrapper per member.
                var comboBoxItems = Enum.GetValues(typeof(DeploymentOptionFastNetwork)).Cast<DeploymentOptionFastNetwork>()
                    .Select(x => new ComboBoxItem { DeploymentOptionFastNetwork = x });

                foreach (var comboBoxItem in comboBoxItems)
                {
                    this.selectorDeploymentOptions.Items.Add(comboBoxItem);
                }

                // comboBoxItems is a deferred query, so this builds new ComboBoxItem instances
                // that are not the ones added to the list. That is why the match below goes
                // through the display text and FindString instead of by reference.
                var selectedComboBoxItem = comboBoxItems.SingleOrDefault(x => x.DeploymentOptionFastNetwork == appvDeploymentConfig.DeploymentOptionFastNetwork);
                // FindString is a case-insensitive prefix match. If one option's display text is a
                // prefix of another's, the first listed entry wins.
                this.selectorDeploymentOptions.SelectedIndex = this.selectorDeploymentOptions.FindString(selectedComboBoxItem.ToString());
            }

            // These run for every config type, so requirements are edited for Script and App-V
            // configs alike.
            LoadArchitectureSelection();
            LoadPrimaryDeviceSelection();
            LoadLanguageSelection();
            LoadCustomRequirementSelection();
        }

        private void LoadArchitectureSelection()
        {
            var architectures = Enum.GetValues(typeof(Architecture)).Cast<Architecture>();
            foreach (var architecture in architectures)
            {
                // One button per Architecture member. Text is only for display, and Tag carries
                // the value written back.
                RadioButton architectureRadioButton = new RadioButton();
                architectureRadioButton.Text = ArchitectureFormatter.ToString(architecture);
                architectureRadioButton.Tag = architecture;
                architectureRadioButton.AutoSize = true;
                // Only the member equal to the stored architecture starts checked. A stored value
                // matching no member leaves every button unchecked.
                architectureRadioButton.Checked = (architecture == this.deploymentConfig.Requirements.Architecture);
                this.flowLayoutPanelArchitecture.Controls.Add(architectureRadioButton);
            }
        }

        private void LoadPrimaryDeviceSelection()
        {
            // Mirrors LoadArchitectureSelection, with captions from
            // PrimaryDeviceConditionFormatter.
            var primaryDeviceConditions = Enum.GetValues(typeof(PrimaryDeviceCondition)).Cast<PrimaryDeviceCondition>();
            foreach (var primaryDeviceCondition in primaryDeviceConditions)
            {
                RadioButton primaryDeviceRadioButton = new RadioButton();
                primaryDeviceRadioButton.Text = PrimaryDeviceConditionFormatter.ToString(primaryDeviceCondition);
                primaryDeviceRadioButton.Tag = primaryDeviceCondition;
                primaryDeviceRadioButton.AutoSize = true;
                primaryDeviceRadioButton.Checked = (primaryDeviceCondition == this.deploymentConfig.Requirements.PrimaryDeviceCondition);
                this.flowLayoutPanelPrimaryDeivce.Controls.Add(primaryDeviceRadioButton);
            }
        }

        private void LoadLanguageSelection()
        {
            // Count is read directly, so the config must provide a non-null language set.
            if (this.deploymentConfig.Requirements.Iso639LanguageCodes.Count > 0)
            {
                // We should assume that if someone has already cared to set specific languages, that this should be the preferred way
                this.radioButtonSpecLanguage.Checked = true;
            }
            else
            {
                // The designer already starts with this button checked, so no CheckedChanged event
                // fires here. The panel therefore has to be disabled explicitly.
                this.radioButtonMultiLanguage.Checked = true;
                // An empty language set means multi-language. GetDeploymentType writes back an
                // empty set when nothing is ticked, so the choice round-trips through this check.
                this.flowLayoutPanelLanguage.Enabled = false;
            }

            // Boxes are created only after the mode is chosen. Checking the specific-language
            // button fires LanguageSelectionMethodChanged, which unticks every box, so creating
            // them earlier would erase the stored ticks.
            this.LoadLanguageCheckBoxes(this.deploymentConfig.Requirements.Iso639LanguageCodes);
        }

        /// <summary>
        /// Boxes are created for every available language. Only those also found in
        /// selectedLanguages start ticked, so stored codes missing from the list are not shown.
        /// </summary>
        private void LoadLanguageCheckBoxes(IEnumerable<string> selectedLanguages)
        {
            foreach (string language in this.languages)
            {
                // The box text is the code itself, and GetDeploymentType and ValidateLanguage read
                // it back as the stored value.
                CheckBox languageCheckBox = new CheckBox() { Text = language, Tag = language, AutoSize = true };
                this.flowLayoutPanelLanguage.Controls.Add(languageCheckBox);
                // Ticking happens after the handler wiring for the mode buttons, and checkboxes
                // have no handler here, so nothing else reacts to it.
                languageCheckBox.Checked = selectedLanguages.Contains(language);
            }
        }

        private void LoadCustomRequirementSelection()
        {
            foreach (var customReq in this.deploymentConfig.Requirements.CustomRequirements)
            {
                // Each stored requirement gets its own child control. GetDeploymentType later
                // rebuilds the set by calling GetRequirement on each one.
                this.flowLayoutPanelCustomReq.Controls.Add(new UserControlCustomRequirement(customReq));
            }
            
        }

        /// <summary>
        /// Replaces every designer placeholder caption with a localized string, including captions
        /// in groups that InitDeploymentType later hides for the current type.
        /// </summary>
        private void SetLang()
        {
            this.labelSetupRoutineType.Text = LanguageManager.GetString(MLExpression.DeploymentTypeHeader);
            this.labelInstallCommand.Text = LanguageManager.GetString(MLExpression.DeploymentInstallationProgram);
            this.labelUninstallCommand.Text = LanguageManager.GetString(MLExpression.DeploymentUnInstallationProgram);
            this.labelRegistryKey.Text = LanguageManager.GetString(MLExpression.DeploymentDetectionRegistryKey);
            this.labelRegistryValueName.Text = LanguageManager.GetString(MLExpression.DeploymentDetectionValueName);
            this.labelValueKind.Text = LanguageManager.GetString(MLExpression.DeploymentDetectionValueKind);
            this.labelValue.Text = LanguageManager.GetString(MLExpression.DeploymentDetectionValue);

            this.groupBoxPrograms.Text = LanguageManager.GetString(MLExpression.DeploymentProgramHeader);
            this.groupBoxRequirements.Text = LanguageManager.GetString(MLExpression.DeploymentRequirementHeader);
            this.groupBoxDetectionMethod.Text = LanguageManager.GetString(MLExpression.DeploymentDetectionHeader);
            this.checkBoxRunAs32bitOn64bit.Text = LanguageManager.GetString(MLExpression.DeploymentRunAsBit);

            this.radioButtonMultiLanguage.Text = LanguageManager.GetString(MLExpression.DeploymentOperatingSystemMultiLang);
            this.radioButtonSpecLanguage.Text = LanguageManager.GetString(MLExpression.DeploymentOperatingSystemSpecLang);

            this.groupBoxDeploymentOptions.Text = LanguageManager.GetString(MLExpression.DeploymentOptionFastNetworkHeader);
            this.labelDeploymentOptions.Text = LanguageManager.GetString(MLExpression.DeploymentOptionFastNetworkLabel);
        }

        /// <summary>
        /// Returns the combined result and leaves an error marker on each failing control as a side
        /// effect.
        /// </summary>
        private bool InputControlsAreValid()
        {
            if ((this.deploymentConfig.Type == DeploymentConfigType.Msi) || (this.deploymentConfig.Type == DeploymentConfigType.Script))
            {
                bool success = true;
                // &= does not short-circuit, so every field is checked and gets its error marker
                // in one pass, not just the first failing one.
                success &= this.ValidateRequiredTextBox(this.textBoxInstallCommand);
                success &= this.ValidateRequiredTextBox(this.textBoxUninstallCommand);

                success &= this.ValidateRequiredTextBox(this.textBoxRegistryKey);
                success &= this.ValidateRequiredTextBox(this.textBoxValueName);
                success &= this.ValidateRequiredTextBox(this.textBoxValue);

                // The language check runs in both branches, so it is the only rule shared by all
                // config types.
                success &= this.ValidateLanguage();
                return success;
            }
            else
            {
                // App-V types have no required text fields here; only the language choice is
                // checked.
                return this.ValidateLanguage();
            }
        }

        /// <summary>
        /// For example, a text of "  " trims to "", so this returns false and shows the
        /// required-field message next to that box.
        /// </summary>
        private bool ValidateRequiredTextBox(TextBox textBoxToValidate)
        {
            bool success = true;
            // Whitespace-only input counts as empty. The stored value is still the untrimmed text.
            if (string.IsNullOrEmpty(textBoxToValidate.Text.Trim()))
            {
                this.errorProvider.SetError(textBoxToValidate, LanguageManager.GetString(MLExpression.ErrorFieldIsRequired));
                success = false;
            }
            else
            {
                // Clearing on success removes a marker left by an earlier failed DoValidate once
                // the field is filled.
                this.errorProvider.SetError(textBoxToValidate, string.Empty);
            }

            return success;
        }

        private bool ValidateLanguage()
        {
            // This counts ticks only in specific-language mode. Multi-language mode needs none.
            if (this.radioButtonSpecLanguage.Checked)
            {
                var checkedFlags = new List<string>();
                foreach (Control control in this.flowLayoutPanelLanguage.Controls)
                {
                    // The text of each ticked box is collected, but only the count is used.
                    var checkBox = (CheckBox)control;
                    if (checkBox.Checked)
                    {
                        checkedFlags.Add(checkBox.Text);
                    }
                }

                // Specific-language mode with no box ticked fails and marks the radio button. In
                // multi-language mode, any earlier marker is cleared below.
                if (checkedFlags.Count() <= 0)
                {
                    this.errorProvider.SetError(this.radioButtonSpecLanguage, LanguageManager.GetString(MLExpression.ErrorAtLeastOneFlag));
                    return false;
                }
            }

            this.errorProvider.SetError(this.radioButtonSpecLanguage, string.Empty);
            return true;
        }

        /// <summary>
        /// Both mode buttons raise this, so one switch can run it twice. Each run sets Enabled from
        /// the specific-language button and unticks every box, so running it again gives the same
        /// result.
        /// </summary>
        private void LanguageSelectionMethodChanged(object sender, EventArgs e)
        {
            // Switching in either direction clears all ticked languages, so toggling back to
            // specific languages starts from an empty selection.
            this.flowLayoutPanelLanguage.Enabled = this.radioButtonSpecLanguage.Checked;
            foreach (Control flowLayoutPanelControl in this.flowLayoutPanelLanguage.Controls)
            {
                var checkBoxControl = (CheckBox)flowLayoutPanelControl;
                checkBoxControl.Checked = false;
            }
        }

        /// <summary>
        /// components holds the ErrorProvider. The base call disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The five top-level blocks are docked Top, and the last one added sits highest. Their Y
        /// offsets add up from the heights: panelTop at 0 with height 51, Programs at 51 with 105,
        /// Detection at 156 with 134, Options at 290 with 64, and Requirements at 354.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelSetupRoutineType = new System.Windows.Forms.Label();
            this.groupBoxPrograms = new System.Windows.Forms.GroupBox();
            this.textBoxUninstallCommand = new System.Windows.Forms.TextBox();
            this.textBoxInstallCommand = new System.Windows.Forms.TextBox();
            this.labelInstallCommand = new System.Windows.Forms.Label();
            this.labelUninstallCommand = new System.Windows.Forms.Label();
            this.checkBoxRunAs32bitOn64bit = new System.Windows.Forms.CheckBox();
            this.groupBoxDetectionMethod = new System.Windows.Forms.GroupBox();
            this.textBoxRegistryKey = new System.Windows.Forms.TextBox();
            this.labelRegistryKey = new System.Windows.Forms.Label();
            this.labelValue = new System.Windows.Forms.Label();
            this.labelValueKind = new System.Windows.Forms.Label();
            this.labelRegistryValueName = new System.Windows.Forms.Label();
            this.selectorValueKind = new System.Windows.Forms.ComboBox();
            this.textBoxValueName = new System.Windows.Forms.TextBox();
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.groupBoxRequirements = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanelRequirements = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanelCustomReq = new System.Windows.Forms.FlowLayoutPanel();
            this.panelRequirements = new System.Windows.Forms.Panel();
            this.flowLayoutPanelArchitecture = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanelPrimaryDeivce = new System.Windows.Forms.FlowLayoutPanel();
            this.panelLanguage = new System.Windows.Forms.Panel();
            this.radioButtonSpecLanguage = new System.Windows.Forms.RadioButton();
            this.radioButtonMultiLanguage = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanelLanguage = new System.Windows.Forms.FlowLayoutPanel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.labelWarning = new System.Windows.Forms.Label();
            this.panelTop = new System.Windows.Forms.Panel();
            this.imageWarning = new System.Windows.Forms.PictureBox();
            this.groupBoxDeploymentOptions = new System.Windows.Forms.GroupBox();
            this.selectorDeploymentOptions = new System.Windows.Forms.ComboBox();
            this.labelDeploymentOptions = new System.Windows.Forms.Label();
            this.groupBoxPrograms.SuspendLayout();
            this.groupBoxDetectionMethod.SuspendLayout();
            this.groupBoxRequirements.SuspendLayout();
            this.flowLayoutPanelRequirements.SuspendLayout();
            this.panelRequirements.SuspendLayout();
            this.panelLanguage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageWarning)).BeginInit();
            this.groupBoxDeploymentOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSetupRoutineType
            // 
            this.labelSetupRoutineType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSetupRoutineType.Location = new System.Drawing.Point(3, 9);
            this.labelSetupRoutineType.Name = "labelSetupRoutineType";
            this.labelSetupRoutineType.Size = new System.Drawing.Size(400, 17);
            this.labelSetupRoutineType.TabIndex = 1;
            this.labelSetupRoutineType.Text = "<SetupRoutineType> recognized";
            // 
            // groupBoxPrograms
            // 
            this.groupBoxPrograms.Controls.Add(this.textBoxUninstallCommand);
            this.groupBoxPrograms.Controls.Add(this.textBoxInstallCommand);
            this.groupBoxPrograms.Controls.Add(this.labelInstallCommand);
            this.groupBoxPrograms.Controls.Add(this.labelUninstallCommand);
            this.groupBoxPrograms.Controls.Add(this.checkBoxRunAs32bitOn64bit);
            this.groupBoxPrograms.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxPrograms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxPrograms.Location = new System.Drawing.Point(0, 51);
            this.groupBoxPrograms.Name = "groupBoxPrograms";
            this.groupBoxPrograms.Size = new System.Drawing.Size(752, 105);
            this.groupBoxPrograms.TabIndex = 34;
            this.groupBoxPrograms.TabStop = false;
            this.groupBoxPrograms.Text = "Programs";
            // 
            // textBoxUninstallCommand
            // 
            this.textBoxUninstallCommand.Location = new System.Drawing.Point(145, 48);
            this.textBoxUninstallCommand.Name = "textBoxUninstallCommand";
            this.textBoxUninstallCommand.Size = new System.Drawing.Size(305, 20);
            this.textBoxUninstallCommand.TabIndex = 2;
            // 
            // textBoxInstallCommand
            // 
            this.textBoxInstallCommand.Location = new System.Drawing.Point(145, 22);
            this.textBoxInstallCommand.Name = "textBoxInstallCommand";
            this.textBoxInstallCommand.Size = new System.Drawing.Size(305, 20);
            this.textBoxInstallCommand.TabIndex = 1;
            // 
            // labelInstallCommand
            // 
            this.labelInstallCommand.AutoSize = true;
            this.labelInstallCommand.Location = new System.Drawing.Point(6, 25);
            this.labelInstallCommand.Name = "labelInstallCommand";
            this.labelInstallCommand.Size = new System.Drawing.Size(102, 13);
            this.labelInstallCommand.TabIndex = 11;
            this.labelInstallCommand.Text = "Installation Program:";
            // 
            // labelUninstallCommand
            // 
            this.labelUninstallCommand.AutoSize = true;
            this.labelUninstallCommand.Location = new System.Drawing.Point(6, 51);
            this.labelUninstallCommand.Name = "labelUninstallCommand";
            this.labelUninstallCommand.Size = new System.Drawing.Size(92, 13);
            this.labelUninstallCommand.TabIndex = 12;
            this.labelUninstallCommand.Text = "Uninstall Program:";
            // 
            // checkBoxRunAs32bitOn64bit
            // 
            this.checkBoxRunAs32bitOn64bit.AutoSize = true;
            this.checkBoxRunAs32bitOn64bit.Location = new System.Drawing.Point(6, 77);
            this.checkBoxRunAs32bitOn64bit.Name = "checkBoxRunAs32bitOn64bit";
            this.checkBoxRunAs32bitOn64bit.Size = new System.Drawing.Size(361, 17);
            this.checkBoxRunAs32bitOn64bit.TabIndex = 29;
            this.checkBoxRunAs32bitOn64bit.Text = "Run installation and uninstall program as 32-bit process on 64-bit clients";
            this.checkBoxRunAs32bitOn64bit.UseVisualStyleBackColor = true;
            // 
            // groupBoxDetectionMethod
            // 
            this.groupBoxDetectionMethod.Controls.Add(this.textBoxRegistryKey);
            this.groupBoxDetectionMethod.Controls.Add(this.labelRegistryKey);
            this.groupBoxDetectionMethod.Controls.Add(this.labelValue);
            this.groupBoxDetectionMethod.Controls.Add(this.labelValueKind);
            this.groupBoxDetectionMethod.Controls.Add(this.labelRegistryValueName);
            this.groupBoxDetectionMethod.Controls.Add(this.selectorValueKind);
            this.groupBoxDetectionMethod.Controls.Add(this.textBoxValueName);
            this.groupBoxDetectionMethod.Controls.Add(this.textBoxValue);
            this.groupBoxDetectionMethod.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxDetectionMethod.Location = new System.Drawing.Point(0, 156);
            this.groupBoxDetectionMethod.Name = "groupBoxDetectionMethod";
            this.groupBoxDetectionMethod.Size = new System.Drawing.Size(752, 134);
            this.groupBoxDetectionMethod.TabIndex = 35;
            this.groupBoxDetectionMethod.TabStop = false;
            this.groupBoxDetectionMethod.Text = "Detection Method";
            // 
            // textBoxRegistryKey
            // 
            this.textBoxRegistryKey.Location = new System.Drawing.Point(145, 22);
            this.textBoxRegistryKey.Name = "textBoxRegistryKey";
            this.textBoxRegistryKey.Size = new System.Drawing.Size(422, 20);
            this.textBoxRegistryKey.TabIndex = 3;
            // 
            // labelRegistryKey
            // 
            this.labelRegistryKey.AutoSize = true;
            this.labelRegistryKey.Location = new System.Drawing.Point(6, 25);
            this.labelRegistryKey.Name = "labelRegistryKey";
            this.labelRegistryKey.Size = new System.Drawing.Size(69, 13);
            this.labelRegistryKey.TabIndex = 21;
            this.labelRegistryKey.Text = "Registry Key:";
            // 
            // labelValue
            // 
            this.labelValue.AutoSize = true;
            this.labelValue.Location = new System.Drawing.Point(6, 104);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(37, 13);
            this.labelValue.TabIndex = 22;
            this.labelValue.Text = "Value:";
            // 
            // labelValueKind
            // 
            this.labelValueKind.AutoSize = true;
            this.labelValueKind.Location = new System.Drawing.Point(6, 77);
            this.labelValueKind.Name = "labelValueKind";
            this.labelValueKind.Size = new System.Drawing.Size(64, 13);
            this.labelValueKind.TabIndex = 28;
            this.labelValueKind.Text = "Value Type:";
            // 
            // labelRegistryValueName
            // 
            this.labelRegistryValueName.AutoSize = true;
            this.labelRegistryValueName.Location = new System.Drawing.Point(6, 51);
            this.labelRegistryValueName.Name = "labelRegistryValueName";
            this.labelRegistryValueName.Size = new System.Drawing.Size(68, 13);
            this.labelRegistryValueName.TabIndex = 25;
            this.labelRegistryValueName.Text = "Value Name:";
            // 
            // selectorValueKind
            // 
            this.selectorValueKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectorValueKind.FormattingEnabled = true;
            this.selectorValueKind.Location = new System.Drawing.Point(145, 74);
            this.selectorValueKind.Name = "selectorValueKind";
            this.selectorValueKind.Size = new System.Drawing.Size(305, 21);
            this.selectorValueKind.TabIndex = 27;
            // 
            // textBoxValueName
            // 
            this.textBoxValueName.Location = new System.Drawing.Point(145, 48);
            this.textBoxValueName.Name = "textBoxValueName";
            this.textBoxValueName.Size = new System.Drawing.Size(305, 20);
            this.textBoxValueName.TabIndex = 4;
            // 
            // textBoxValue
            // 
            this.textBoxValue.Location = new System.Drawing.Point(145, 101);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(305, 20);
            this.textBoxValue.TabIndex = 26;
            // 
            // groupBoxRequirements
            // 
            this.groupBoxRequirements.AutoSize = true;
            this.groupBoxRequirements.Controls.Add(this.flowLayoutPanelRequirements);
            this.groupBoxRequirements.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxRequirements.Location = new System.Drawing.Point(0, 354);
            this.groupBoxRequirements.Name = "groupBoxRequirements";
            this.groupBoxRequirements.Size = new System.Drawing.Size(752, 113);
            this.groupBoxRequirements.TabIndex = 36;
            this.groupBoxRequirements.TabStop = false;
            this.groupBoxRequirements.Text = "Requirements";
            // 
            // flowLayoutPanelRequirements
            // 
            this.flowLayoutPanelRequirements.AutoSize = true;
            this.flowLayoutPanelRequirements.Controls.Add(this.flowLayoutPanelCustomReq);
            this.flowLayoutPanelRequirements.Controls.Add(this.panelRequirements);
            this.flowLayoutPanelRequirements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelRequirements.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelRequirements.Location = new System.Drawing.Point(3, 16);
            this.flowLayoutPanelRequirements.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelRequirements.Name = "flowLayoutPanelRequirements";
            this.flowLayoutPanelRequirements.Size = new System.Drawing.Size(746, 94);
            this.flowLayoutPanelRequirements.TabIndex = 37;
            // 
            // flowLayoutPanelCustomReq
            // 
            this.flowLayoutPanelCustomReq.AutoSize = true;
            this.flowLayoutPanelCustomReq.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanelCustomReq.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelCustomReq.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelCustomReq.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelCustomReq.Name = "flowLayoutPanelCustomReq";
            this.flowLayoutPanelCustomReq.Size = new System.Drawing.Size(0, 0);
            this.flowLayoutPanelCustomReq.TabIndex = 14;
            // 
            // panelRequirements
            // 
            this.panelRequirements.Controls.Add(this.flowLayoutPanelArchitecture);
            this.panelRequirements.Controls.Add(this.flowLayoutPanelPrimaryDeivce);
            this.panelRequirements.Controls.Add(this.panelLanguage);
            this.panelRequirements.Location = new System.Drawing.Point(3, 3);
            this.panelRequirements.Name = "panelRequirements";
            this.panelRequirements.Size = new System.Drawing.Size(737, 88);
            this.panelRequirements.TabIndex = 13;
            // 
            // flowLayoutPanelArchitecture
            // 
            this.flowLayoutPanelArchitecture.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelArchitecture.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanelArchitecture.Name = "flowLayoutPanelArchitecture";
            this.flowLayoutPanelArchitecture.Size = new System.Drawing.Size(118, 79);
            this.flowLayoutPanelArchitecture.TabIndex = 6;
            // 
            // flowLayoutPanelPrimaryDeivce
            // 
            this.flowLayoutPanelPrimaryDeivce.Location = new System.Drawing.Point(127, 3);
            this.flowLayoutPanelPrimaryDeivce.Name = "flowLayoutPanelPrimaryDeivce";
            this.flowLayoutPanelPrimaryDeivce.Size = new System.Drawing.Size(180, 79);
            this.flowLayoutPanelPrimaryDeivce.TabIndex = 7;
            // 
            // panelLanguage
            // 
            this.panelLanguage.Controls.Add(this.radioButtonSpecLanguage);
            this.panelLanguage.Controls.Add(this.radioButtonMultiLanguage);
            this.panelLanguage.Controls.Add(this.flowLayoutPanelLanguage);
            this.panelLanguage.Location = new System.Drawing.Point(310, 3);
            this.panelLanguage.Name = "panelLanguage";
            this.panelLanguage.Size = new System.Drawing.Size(424, 79);
            this.panelLanguage.TabIndex = 11;
            // 
            // radioButtonSpecLanguage
            // 
            this.radioButtonSpecLanguage.AutoSize = true;
            this.radioButtonSpecLanguage.Location = new System.Drawing.Point(3, 26);
            this.radioButtonSpecLanguage.Name = "radioButtonSpecLanguage";
            this.radioButtonSpecLanguage.Size = new System.Drawing.Size(77, 17);
            this.radioButtonSpecLanguage.TabIndex = 10;
            this.radioButtonSpecLanguage.Text = "Spec Lang";
            this.radioButtonSpecLanguage.UseVisualStyleBackColor = true;
            this.radioButtonSpecLanguage.CheckedChanged += new System.EventHandler(this.LanguageSelectionMethodChanged);
            // 
            // radioButtonMultiLanguage
            // 
            this.radioButtonMultiLanguage.AutoSize = true;
            this.radioButtonMultiLanguage.Checked = true;
            this.radioButtonMultiLanguage.Location = new System.Drawing.Point(3, 3);
            this.radioButtonMultiLanguage.Name = "radioButtonMultiLanguage";
            this.radioButtonMultiLanguage.Size = new System.Drawing.Size(35, 17);
            this.radioButtonMultiLanguage.TabIndex = 9;
            this.radioButtonMultiLanguage.TabStop = true;
            this.radioButtonMultiLanguage.Text = "ml";
            this.radioButtonMultiLanguage.UseVisualStyleBackColor = true;
            this.radioButtonMultiLanguage.CheckedChanged += new System.EventHandler(this.LanguageSelectionMethodChanged);
            // 
            // flowLayoutPanelLanguage
            // 
            this.flowLayoutPanelLanguage.Location = new System.Drawing.Point(3, 46);
            this.flowLayoutPanelLanguage.Name = "flowLayoutPanelLanguage";
            this.flowLayoutPanelLanguage.Size = new System.Drawing.Size(418, 27);
            this.flowLayoutPanelLanguage.TabIndex = 8;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.labelWarning.Location = new System.Drawing.Point(28, 30);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(42, 13);
            this.labelWarning.TabIndex = 37;
            this.labelWarning.Text = "<warn>";
            this.labelWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.imageWarning);
            this.panelTop.Controls.Add(this.labelSetupRoutineType);
            this.panelTop.Controls.Add(this.labelWarning);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(752, 51);
            this.panelTop.TabIndex = 33;
            // 
            // imageWarning
            // 
            this.imageWarning.Image = global::Velvenor.ZenveVik.App.RegistrationWizard.Properties.Resources.warning;
            this.imageWarning.Location = new System.Drawing.Point(6, 26);
            this.imageWarning.Name = "imageWarning";
            this.imageWarning.Size = new System.Drawing.Size(20, 20);
            this.imageWarning.TabIndex = 38;
            this.imageWarning.TabStop = false;
            // 
            // groupBoxDeploymentOptions
            // 
            this.groupBoxDeploymentOptions.Controls.Add(this.selectorDeploymentOptions);
            this.groupBoxDeploymentOptions.Controls.Add(this.labelDeploymentOptions);
            this.groupBoxDeploymentOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxDeploymentOptions.Location = new System.Drawing.Point(0, 290);
            this.groupBoxDeploymentOptions.Name = "groupBoxDeploymentOptions";
            this.groupBoxDeploymentOptions.Size = new System.Drawing.Size(752, 64);
            this.groupBoxDeploymentOptions.TabIndex = 37;
            this.groupBoxDeploymentOptions.TabStop = false;
            this.groupBoxDeploymentOptions.Text = "Select the deployment option to use when a client is connected within a fast (LAN) network boundary";
            // 
            // selectorDeploymentOptions
            // 
            this.selectorDeploymentOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectorDeploymentOptions.FormattingEnabled = true;
            this.selectorDeploymentOptions.Location = new System.Drawing.Point(145, 26);
            this.selectorDeploymentOptions.Name = "selectorDeploymentOptions";
            this.selectorDeploymentOptions.Size = new System.Drawing.Size(422, 21);
            this.selectorDeploymentOptions.TabIndex = 1;
            // 
            // labelDeploymentOptions
            // 
            this.labelDeploymentOptions.AutoSize = true;
            this.labelDeploymentOptions.Location = new System.Drawing.Point(6, 29);
            this.labelDeploymentOptions.Name = "labelDeploymentOptions";
            this.labelDeploymentOptions.Size = new System.Drawing.Size(98, 13);
            this.labelDeploymentOptions.TabIndex = 0;
            this.labelDeploymentOptions.Text = "Deployment option:";
            // 
            // UserControlDeploymentType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(0, 450);
            this.Controls.Add(this.groupBoxRequirements);
            this.Controls.Add(this.groupBoxDeploymentOptions);
            this.Controls.Add(this.groupBoxDetectionMethod);
            this.Controls.Add(this.groupBoxPrograms);
            this.Controls.Add(this.panelTop);
            this.Name = "UserControlDeploymentType";
            this.Size = new System.Drawing.Size(752, 474);
            this.groupBoxPrograms.ResumeLayout(false);
            this.groupBoxPrograms.PerformLayout();
            this.groupBoxDetectionMethod.ResumeLayout(false);
            this.groupBoxDetectionMethod.PerformLayout();
            this.groupBoxRequirements.ResumeLayout(false);
            this.groupBoxRequirements.PerformLayout();
            this.flowLayoutPanelRequirements.ResumeLayout(false);
            this.flowLayoutPanelRequirements.PerformLayout();
            this.panelRequirements.ResumeLayout(false);
            this.panelLanguage.ResumeLayout(false);
            this.panelLanguage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageWarning)).EndInit();
            this.groupBoxDeploymentOptions.ResumeLayout(false);
            this.groupBoxDeploymentOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Wraps one fast-network option for the dropdown. ToString supplies the shown text, which
        /// InitDeploymentType matches with FindString.
        /// </summary>
        private class ComboBoxItem
        {
            public DeploymentOptionFastNetwork DeploymentOptionFastNetwork { get; set; }

            public override string ToString()
            {
                try
                {
                    // The resource key is the enum member name plus "Option"; a member named Foo
                    // looks up the MLExpression FooOption.
                    string resourceKey = $"{this.DeploymentOptionFastNetwork}Option";
                    // Enum.Parse throws ArgumentException when no MLExpression member has that
                    // name, and the catch below handles it.
                    var mlExpression = (MLExpression)Enum.Parse(typeof(MLExpression), resourceKey);
                    return LanguageManager.GetString(mlExpression);
                }
                catch (Exception ex)
                {
                    // The raw enum name is returned as a fallback, so the dropdown still shows an
                    // entry and FindString still has text to match.
                    Log.WarnFormat("Unable to resolve deployment option fast network '{0}'", this.DeploymentOptionFastNetwork);
                    // Exception details go to Debug level, separate from the one-line warning.
                    Log.Debug(string.Empty, ex);
                    return this.DeploymentOptionFastNetwork.ToString();
                }
            }
        }
    }
}
