/*
 * Edits the uninstall task of a launcher configuration: the file to run, its arguments, process
 * conditions and success exit codes. The caller sets DeployFolder and Files, then calls Init,
 * which builds a "Keine" radio button meaning no file, then one button per eligible file, and
 * loads the values of a LauncherConfig. Each condition is held twice, as a list view row and as a
 * four-element array in UninstallTaskConditionList, tied by a GUID kept in the row's Tag and in
 * element 0. GetProperties copies the current state into generateConfig, which must be assigned
 * before that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.RegistrationWizard.Properties;

namespace Velvenor.ZenveVik.App.RegistrationWizard.PrepareLauncherConfig
{
    public partial class UserControlUninstallTask : UserControl
    {
        /// <summary>
        /// GetProperties writes all four results into this object; if it is null the write throws
        /// and the catch there reports its fixed message instead.
        /// </summary>
        public GenerateConfig generateConfig;

        public UserControlUninstallTask()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized texts replace the placeholder texts
            // set by the designer.
            SetLanguage();
            // Both lists start empty, so Init without setting Files offers only the "Keine"
            // button.
            Files = new List<string>();
            UninstallTaskConditionList = new List<string[]>();
        }

        #region Properties

        /// <summary>
        /// Must be non-null before Init, since FillListBox passes it to string.Contains and
        /// IndexOf, which throw on null.
        /// </summary>
        public string DeployFolder { get; set; }

        public List<string> Files { get; set; }

        public List<string[]> UninstallTaskConditionList { get; set; }

        #endregion

        /// <summary>
        /// FillListBox must run first: FillControlsWithData selects a radio button by its text and
        /// can only find buttons that already exist.
        /// </summary>
        public void Init(LauncherConfig launcherConfig)
        {
            FillListBox(Files);
            FillControlsWithData(launcherConfig);
        }

        public void SetLanguage()
        {
            labelFile.Text = LanguageManager.GetString(MLExpression.EXPRESSION_File);
            labelArgument.Text = LanguageManager.GetString(MLExpression.EXPRESSION_Argument);
            labelProcessname.Text = LanguageManager.GetString(MLExpression.EXPRESSION_Processname);
            labelExitCode.Text = LanguageManager.GetString(MLExpression.EXPRESSION_ExitCode);
            checkBoxAllowed.Text = LanguageManager.GetString(MLExpression.EXPRESSION_Allowed);
            buttonAddCondition.Text = LanguageManager.GetString(MLExpression.EXPRESSION_Add);
            buttonDeleteCondition.Text = LanguageManager.GetString(MLExpression.EXPRESSION_Delete);
            buttonAddExitCode.Text = LanguageManager.GetString(MLExpression.EXPRESSION_Add);
            buttonDeleteExitCode.Text = LanguageManager.GetString(MLExpression.EXPRESSION_Delete);
            columnHeaderResource.Text = LanguageManager.GetString(MLExpression.EXPRESSION_Resource);
            columnHeaderAllowed.Text = LanguageManager.GetString(MLExpression.EXPRESSION_Allowed);
        }

        /// <summary>
        /// launcherConfig.uninstallTask is read without a check, so it must be set; arguments,
        /// condition and exitCode may each be null and are then skipped.
        /// </summary>
        private void FillControlsWithData(LauncherConfig launcherConfig)
        {
            if (!string.IsNullOrEmpty(launcherConfig.uninstallTask.fileName))
            {
                CheckRadioButton(launcherConfig.uninstallTask.fileName);
            }
            else
            {
                // A null or empty file name selects the "Keine" button, which
                // GetCheckedRadioButtonName turns back into an empty string.
                CheckRadioButton("Keine");
            }
            if (launcherConfig.uninstallTask.arguments != null)
            {
                textBoxArgumentsUT.Text = launcherConfig.uninstallTask.arguments.value;
            }
            if (launcherConfig.uninstallTask.condition != null)
            {
                foreach (var condition in launcherConfig.uninstallTask.condition)
                {
                    // A fresh GUID per condition links the list row and the array, which
                    // buttonDeleteCondition_Click relies on to remove both.
                    string newId = Guid.NewGuid().ToString();
                    var subitem = new[] {condition.resource, condition.allowed};

                    // Same layout as in buttonAddConditionUT_Click: id, condition kind "Process",
                    // resource, allowed.
                    var conditionEntry = new[] {newId, "Process", condition.resource, condition.allowed};
                    UninstallTaskConditionList.Add(conditionEntry);
                    var listViewItem = new ListViewItem(subitem) {Tag = newId};
                    listViewConditionsUT.Items.Add(listViewItem);
                }
            }
            if (launcherConfig.uninstallTask.exitCode != null)
            {
                foreach (var exitCode in launcherConfig.uninstallTask.exitCode)
                {
                    listBoxExitCodesUT.Items.Add(exitCode.value);
                }
            }
        }

        public void GetProperties()
        {
            try
            {
                // Throws when no radio button is checked, which is the case the catch message
                // describes.
                generateConfig.UninstallTaskFileName = GetCheckedRadioButtonName();
                // Hands over the same list instance, so later changes made in this control stay
                // visible through generateConfig.
                generateConfig.UninstallTaskConditionList = UninstallTaskConditionList;
                generateConfig.UninstallTaskArguments = textBoxArgumentsUT.Text;
                // Cast<string> requires every list item to be a string; every add path stores
                // the value's text.
                generateConfig.UninstallTaskExitCodeList =
                    listBoxExitCodesUT.Items.Cast<string>().ToList();
            }
            catch
            {
                throw new Exception("Es wurde keine Datei für den Uninstall Task ausgewählt.");
            }
        }


        /// <summary>
        /// Only .msi, .exe, .cmd, .bat, .vbs and .ps1 files are offered, and RunLauncher.exe is
        /// left out. The match on the extension ignores case, so ".MSI" is offered too.
        /// </summary>
        private void FillListBox(List<string> files)
        {
            var validFileNames = new List<string>();
            foreach (string s in files)
            {
                // A name with no extension yields an empty string, matches no case and is left
                // out.
                var fileExtension = System.IO.Path.GetExtension(s).ToLowerInvariant();

                switch (fileExtension)
                {
                    case ".msi":
                        validFileNames.Add(s);
                        break;
                    case ".exe":
                        // Tested on the whole path and case-sensitively, so
                        // "tools\RunLauncher.exe" is dropped but "tools\runlauncher.exe" is kept.
                        if (!s.Contains("RunLauncher.exe"))
                        {
                            validFileNames.Add(s);
                        }
                        break;
                    case ".cmd":
                        validFileNames.Add(s);
                        break;
                    case ".bat":
                        validFileNames.Add(s);
                        break;
                    case ".vbs":
                        validFileNames.Add(s);
                        break;
                    case ".ps1":
                        validFileNames.Add(s);
                        break;
                }
            }
            // Clearing first keeps a repeated call from duplicating buttons and keeps "Keine" as
            // the first entry.
            radioButtonGroupInstallFiles.Controls.Clear();
            radioButtonGroupInstallFiles.Controls.Add(CreateRadioButton("Keine"));
            foreach (string s in validFileNames)
            {
                // Files whose path does not contain DeployFolder get no button; an empty
                // DeployFolder matches every path and shows it in full.
                if (s.Contains(DeployFolder))
                {
                    // Shows the path relative to the deploy folder. For example,
                    // "C:\d\app\setup.msi" with DeployFolder "C:\d" becomes "app\setup.msi"; the
                    // +1 skips the separator, which an empty DeployFolder does not have.
                    string strippedFilename = s.Substring(s.IndexOf(DeployFolder) + DeployFolder.Length + (DeployFolder.Length > 0 ? 1 : 0));
                    radioButtonGroupInstallFiles.Controls.Add(CreateRadioButton(strippedFilename));
                }
            }
        }

        private string GetCheckedRadioButtonName()
        {
            // Radio buttons in one container uncheck each other, so at most one is checked; with
            // none checked FirstOrDefault returns null and reading Text throws.
            string radioButtonName = radioButtonGroupInstallFiles.Controls.OfType<RadioButton>().FirstOrDefault(n => n.Checked).Text;
            if (radioButtonName == "Keine") return string.Empty;
            return radioButtonName;
        }


        /// <summary>
        /// With no button of that text nothing is checked, because the buttons FillListBox creates
        /// start unchecked.
        /// </summary>
        private void CheckRadioButton(string name)
        {
            foreach (Control c in radioButtonGroupInstallFiles.Controls)
                if (c is RadioButton && (c as RadioButton).Text == name)
                    (c as RadioButton).Checked = true;
        }


        private RadioButton CreateRadioButton(string text)
        {
            // The fixed size lets the top-down, non-wrapping panel stack the buttons in one column
            // and scroll when they overflow.
            return new RadioButton {Height = 17, Width = 250, Text = text};
        }


        /// <summary>
        /// An empty resource text adds nothing. The allowed flag is stored as bool text, "True" or
        /// "False", in both the row and the array.
        /// </summary>
        private void buttonAddConditionUT_Click(object sender, EventArgs e)
        {
            string newId = Guid.NewGuid().ToString();
            var subitem = new string[2];
            var conditionEntry = new string[4];
            if (!string.IsNullOrEmpty(textBoxResourceUT.Text))
            {
                subitem[0] = textBoxResourceUT.Text;
                subitem[1] = checkBoxAllowed.Checked.ToString();
                conditionEntry[0] = newId;
                conditionEntry[1] = "Process";
                conditionEntry[2] = textBoxResourceUT.Text;
                conditionEntry[3] = checkBoxAllowed.Checked.ToString();
                UninstallTaskConditionList.Add(conditionEntry);
                var listViewItem = new ListViewItem(subitem) {Tag = newId};
                listViewConditionsUT.Items.Add(listViewItem);
                textBoxResourceUT.Clear();
                checkBoxAllowed.Checked = false;
            }
        }

        private void textBoxExitCodeUT_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                decimal value = numericUpDownExitCode.Value;
                // Adds the text, as the other add paths do, so GetProperties can read it.
                listBoxExitCodesUT.Items.Add(value.ToString());
                numericUpDownExitCode.Focus();
            }
        }

        private void listBoxExitCodesUT_KeyUp(object sender, KeyEventArgs e)
        {
            // SelectedIndex is -1 with no selection, so the check keeps RemoveAt from throwing.
            if (e.KeyData == Keys.Delete)
                if (listBoxExitCodesUT.SelectedIndex >= 0)
                {
                    listBoxExitCodesUT.Items.RemoveAt(listBoxExitCodesUT.SelectedIndex);
                }
        }

        private void listViewConditionsUT_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                // The Delete key reuses the button handler so the row and its array are removed
                // the same way.
                buttonDeleteCondition_Click(sender, e);
            }
        }

        private void buttonAddExitCode_Click(object sender, EventArgs e)
        {
            // The designer limits the value to 0 through 1,000,000; adding the same code twice
            // gives two entries.
            string value = numericUpDownExitCode.Value.ToString();
            listBoxExitCodesUT.Items.Add(value);
            numericUpDownExitCode.Focus();
        }

        private void buttonDeleteExitCode_Click(object sender, EventArgs e)
        {
            if (listBoxExitCodesUT.SelectedIndex >= 0)
            {
                listBoxExitCodesUT.Items.RemoveAt(listBoxExitCodesUT.SelectedIndex);
            }
        }

        private void buttonDeleteCondition_Click(object sender, EventArgs e)
        {
            // Only the first selected row is handled, even when several are selected.
            if (listViewConditionsUT.SelectedItems.Count != 0)
            {
                if (UninstallTaskConditionList.Count != 0)
                {
                    for (int i = 0; i < UninstallTaskConditionList.Count; i++)
                    {
                        if (UninstallTaskConditionList[i][0] == listViewConditionsUT.SelectedItems[0].Tag.ToString())
                        {
                            UninstallTaskConditionList.RemoveAt(i);
                        }
                    }
                }
                // The row is removed even when no array matched its Tag.
                listViewConditionsUT.SelectedItems[0].Remove();
            }
        }

        private void NumericUpDownExitCode_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the numeric box adds the value just as the Add button does.
            if (e.KeyData == Keys.Return)
            {
                string value = numericUpDownExitCode.Value.ToString();
                listBoxExitCodesUT.Items.Add(value);
                numericUpDownExitCode.Focus();
            }
        }
    }
}
