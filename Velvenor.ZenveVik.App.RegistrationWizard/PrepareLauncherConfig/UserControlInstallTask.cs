/*
 * Lets the user choose an install file, transforms, patches, arguments, process conditions and
 * success exit codes for an install task, then copies those choices into a GenerateConfig. The
 * caller sets Files and DeployFolder and then calls Init with a LauncherConfig. Init first builds
 * the radio buttons and checked lists from Files, then marks the entries named in the config. Each
 * process condition is kept twice: once as a row in the list view and once as a four-element array
 * in InstallTaskConditionList. The two are linked by a GUID string stored in the row's Tag.
 * GetProperties reads the controls back into generateConfig, which must be assigned beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Velvenor.ZenveVik.App.Common;
using System.IO;
using System.Diagnostics;
using log4net;
using Velvenor.ZenveVik.App.RegistrationWizard.Properties;

namespace Velvenor.ZenveVik.App.RegistrationWizard.PrepareLauncherConfig
{
    public partial class UserControlInstallTask : UserControl
    {
        /// <summary>
        /// Set by GetProperties to the same value it writes into generateConfig, so it is empty
        /// when "Keine" is selected.
        /// </summary>
        public string InstallTaskFileName;
        /// <summary>
        /// Never created here; it must be assigned from outside before GetProperties runs, or the
        /// null access there surfaces as the "no file selected" exception.
        /// </summary>
        public GenerateConfig generateConfig;

        /// <summary>
        /// Full file paths that must be set before Init; FillListBox keeps only the listed
        /// extensions and only paths containing DeployFolder.
        /// </summary>
        public List<string> Files { get; set; }
        /// <summary>
        /// Each entry is {guid, "Process", resource, allowed}, and the guid equals the Tag of the
        /// matching list view row. GetProperties hands over this same list object, so later edits
        /// also show up in generateConfig.
        /// </summary>
        public List<string[]> InstallTaskConditionList { get; set; }
        public string LauncherConfigFileName { get; set; }
        /// <summary>
        /// Must be non-null before Init, because FillListBox calls string.Contains with it, and
        /// that throws on null. It is also the prefix stripped from each path.
        /// </summary>
        public string DeployFolder { get; set; }
        public string InstallFilesCheckedItem {get; set; }

        /// <summary>
        /// SetLanguage has to follow InitializeComponent, since it writes to controls that only
        /// exist after that call.
        /// </summary>
        public UserControlInstallTask()
        {
            InitializeComponent();
            SetLanguage();

            Files = new List<string>();
            InstallTaskConditionList = new List<string[]>();
        }

        /// <summary>
        /// The order matters: the items must exist before FillControlsWithData looks them up by
        /// text. A second call rebuilds the file lists but appends the loaded conditions and exit
        /// codes again.
        /// </summary>
        public void Init(LauncherConfig launcherConfig)
        {
            FillListBox(Files);
            FillControlsWithData(launcherConfig);
        }

        private void FillControlsWithData(LauncherConfig launcherConfig)
        {
            // This can only turn the box on; a false value leaves its current state as it is.
            if (launcherConfig.installTask.createLocalCopy)
            {
                checkBoxCreateLocalCopy.Checked = true;
            }

            // The stored file name must match a radio button's text exactly, that is, the path
            // relative to DeployFolder. If nothing matches, no radio button gets checked.
            if (!String.IsNullOrEmpty(launcherConfig.installTask.fileName))
            {
                CheckRadioButton(launcherConfig.installTask.fileName);
            }
            else
            {
                CheckRadioButton(@"Keine");
            }

            if (launcherConfig.installTask.transform != null)
            {
                foreach (var elem in launcherConfig.installTask.transform)
                {
                    // Transforms that are not among the listed files give -1 and are skipped
                    // without notice.
                    int index = checkedListBoxTransforms.Items.IndexOf(elem.fileName);
                    if (index != -1)
                    {
                        checkedListBoxTransforms.SetItemChecked(index, true);
                    }
                }
            }

            if (launcherConfig.installTask.patch != null)
            {
                foreach (var elem in launcherConfig.installTask.patch)
                {
                    // Patches are matched the same way, by exact text against the items built from
                    // Files.
                    int index = checkedListBoxPatches.Items.IndexOf(elem.fileName);
                    if (index != -1)
                    {
                        checkedListBoxPatches.SetItemChecked(index, true);
                    }
                }
            }

            if (launcherConfig.installTask.arguments != null)
            {
                textBoxArgumentsIT.Text = launcherConfig.installTask.arguments.value;
            }

            if (launcherConfig.installTask.condition != null)
            {
                foreach (var elem in launcherConfig.installTask.condition)
                {
                    // Loaded conditions get a fresh GUID and the same array layout as
                    // buttonAddConditionIT_Click, so deleting works the same for both.
                    var resourceTag = Guid.NewGuid().ToString();
                    var conditionSubitems = new string[2];
                    var conditionTag = new string[] { resourceTag, @"Process", elem.resource, elem.allowed };
                    conditionSubitems[0] = elem.resource;
                    conditionSubitems[1] = elem.allowed;
                    InstallTaskConditionList.Add(conditionTag);
                    var item = new ListViewItem(conditionSubitems) { Tag = resourceTag };
                    listViewConditionsIT.Items.Add(item);
                }
            }

            if (launcherConfig.installTask.exitCode != null)
            {
                foreach (var elem in launcherConfig.installTask.exitCode)
                {
                    // Stored as elem.value; GetProperties later casts these items to string.
                    listBoxExitCodesIT.Items.Add(elem.value);
                }
            }
        }

        /// <summary>
        /// Replaces the designer's placeholder texts; both Add buttons share one expression, and so
        /// do both Delete buttons.
        /// </summary>
        public void SetLanguage()
        {
            checkBoxCreateLocalCopy.Text = LanguageManager.GetString(MLExpression.EXPRESSION_CreateLocalCopy);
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
        /// Copies the page state into generateConfig, which must be assigned before this call. Any
        /// failure inside is rethrown as the same "no file selected" exception, and the original
        /// exception is lost.
        /// </summary>
        public void GetProperties()
        {
            try
            {
                generateConfig.CreateLocalCopy = checkBoxCreateLocalCopy.Checked;
                generateConfig.InstallTaskFileName = GetCheckedRadioButtonName();
                InstallTaskFileName = GetCheckedRadioButtonName();
                generateConfig.InstallTaskArguments = textBoxArgumentsIT.Text;
                generateConfig.InstallTaskTransformList =
                   checkedListBoxTransforms.CheckedItems.Cast<string>().ToList();
                generateConfig.InstallTaskPatchList =
                    checkedListBoxPatches.CheckedItems.Cast<string>().ToList(); 
                // Cast<string> requires every exit code item to be a string. The add handlers
                // store Value.ToString(), and loaded values come from elem.value.
                generateConfig.InstallTaskExitCodeList =
                    listBoxExitCodesIT.Items.Cast<string>().ToList();
                generateConfig.InstallTaskConditionList = InstallTaskConditionList;
            }
            catch
            {
                throw new Exception(@"Es wurde keine Datei für den Install Task ausgewählt.");
            }
        }

        /// <summary>
        /// FirstOrDefault returns null when no radio button is checked, and reading .Text then
        /// throws. GetProperties catches that and reports that no file was selected. Choosing
        /// "Keine" gives an empty string, for example.
        /// </summary>
        private string GetCheckedRadioButtonName()
        {
            string path = radioButtonGroupInstallFiles.Controls.OfType<RadioButton>().FirstOrDefault(n => n.Checked).Text;
            if (path == @"Keine")
            {
                return string.Empty;
            }
            return path;
        }

        /// <summary>
        /// Checks every radio button whose text matches. Since they share one container, checking
        /// one unchecks the others, so with duplicate texts the last match stays checked.
        /// </summary>
        private void CheckRadioButton(string name)
        {
            foreach (var element in radioButtonGroupInstallFiles.Controls)
            {
                if (element is RadioButton)
                {
                    if ((element as RadioButton).Text == name)
                    {
                        (element as RadioButton).Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sorts Files into install files, transforms (.mst) and patches (.msp). Besides .msi,
        /// install files also take .exe, .cmd, .bat, .vbs and .ps1. An .exe is left out when its
        /// path contains "RunLauncher.exe", a check that is case-sensitive.
        /// </summary>
        private void FillListBox(List<string> files)
        {
            List<string> MSIFiles = new List<string>();
            List<string> MSTFiles = new List<string>();
            List<string> MSPFiles = new List<string>();
            foreach (string file in files)
            {
                string fileExtension = Path.GetExtension(file).ToLowerInvariant();
                // Extensions are compared ignoring case, so ".MSI" or ".Msi" files are offered too.
                // Extensions not listed here are dropped.
                switch (fileExtension)
                {
                    case @".msi":
                        MSIFiles.Add(file);
                        break;
                    case @".mst":
                        MSTFiles.Add(file);
                        break;
                    case @".msp":
                        MSPFiles.Add(file);
                        break;
                    case @".exe":
                        if (!file.Contains(@"RunLauncher.exe"))
                        {
                            MSIFiles.Add(file);
                        }
                        break;
                    case @".cmd":
                        MSIFiles.Add(file);
                        break;
                    case @".bat":
                        MSIFiles.Add(file);
                        break;
                    case @".vbs":
                        MSIFiles.Add(file);
                        break;
                    case @".ps1":
                        MSIFiles.Add(file);
                        break;
                }
            }

            // RadioButtons
            radioButtonGroupInstallFiles.Controls.Clear();
            // "Keine" is added first, so it is always present and sits at the top; an empty stored
            // file name selects it.
            radioButtonGroupInstallFiles.Controls.Add(CreateRadioButton(@"Keine"));
            checkedListBoxTransforms.Items.Clear();
            checkedListBoxPatches.Items.Clear();

            foreach (string file in MSIFiles)
            {
                if (file.Contains(DeployFolder))
                {
                    // This cuts off everything up to and including DeployFolder and the separator
                    // after it. With "C:\Deploy" and "C:\Deploy\app\setup.msi" the start index is
                    // 0 + 9 + 1 = 10, which gives "app\setup.msi". With an empty DeployFolder the
                    // whole path is kept.
                    string filePart = file.Substring(file.IndexOf(DeployFolder) + DeployFolder.Length + (DeployFolder.Length > 0 ? 1 : 0));
                    radioButtonGroupInstallFiles.Controls.Add(CreateRadioButton(filePart));
                }
            }

            foreach (string file in MSTFiles)
            {
                if (file.Contains(DeployFolder))
                {
                    string filePart = file.Substring(file.IndexOf(DeployFolder) + DeployFolder.Length + (DeployFolder.Length > 0 ? 1 : 0));
                    // Transforms get the same relative-path cut as the install files.
                    checkedListBoxTransforms.Items.Add(filePart);
                }
            }

            foreach (string file in MSPFiles)
            {
                if (file.Contains(DeployFolder))
                {
                    string filePart = file.Substring(file.IndexOf(DeployFolder) + DeployFolder.Length + (DeployFolder.Length > 0 ? 1 : 0));
                    // Patches get the same cut as well, so their text matches the stored patch
                    // fileName values.
                    checkedListBoxPatches.Items.Add(filePart);
                }
            }
        }

        private RadioButton CreateRadioButton(string text)
        {
            // Height and width are fixed rather than taken from the text.
            return new RadioButton { Height = 17, Width = 250, Text = text };
        }

        private void buttonAddExitCodeIT_Click(object sender, EventArgs e)
        {
            // Stores the text, as the other add paths do.
            var itemToAdd = numericUpDownExitCode.Value.ToString();

            listBoxExitCodesIT.Items.Add(itemToAdd);

            numericUpDownExitCode.Focus();
        }

        /// <summary>
        /// The Delete key removes the selected exit code. When nothing is selected, SelectedIndex
        /// is -1 and nothing happens.
        /// </summary>
        private void listBoxExitCodesIT_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                if (listBoxExitCodesIT.SelectedIndex >= 0)
                {
                    listBoxExitCodesIT.Items.RemoveAt(listBoxExitCodesIT.SelectedIndex);
                }
            }
        }

        private void textBoxExitCodeIT_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                var itemToAdd = numericUpDownExitCode.Value.ToString();

                listBoxExitCodesIT.Items.Add(itemToAdd);

                numericUpDownExitCode.Focus();
            }
        }

        private void buttonAddConditionIT_Click(object sender, EventArgs e)
        {
            var resourceTag = Guid.NewGuid().ToString();
            var conditionSubitems = new string[2];
            var conditionTag = new string[4];

            // Empty resource text is ignored. The allowed flag is stored as "True" or "False" from
            // bool.ToString(), and the inputs are reset after a successful add.
            if (!String.IsNullOrEmpty(textBoxResourceIT.Text))
            {
                conditionSubitems[0] = textBoxResourceIT.Text;
                conditionSubitems[1] = checkBoxAllowed.Checked.ToString();
                conditionTag[0] = resourceTag;
                conditionTag[1] = @"Process";
                conditionTag[2] = textBoxResourceIT.Text;
                conditionTag[3] = checkBoxAllowed.Checked.ToString();
                InstallTaskConditionList.Add(conditionTag);
                var item = new ListViewItem(conditionSubitems) { Tag = resourceTag };
                listViewConditionsIT.Items.Add(item);
                textBoxResourceIT.Clear();
                checkBoxAllowed.Checked = false;
            }
        }

        /// <summary>
        /// Shares its logic with the Delete button, so both keep the list view and
        /// InstallTaskConditionList in step.
        /// </summary>
        private void listViewConditionsIT_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                buttonDeleteCondition_Click(sender, e);
            }
        }

        /// <summary>
        /// This is the handler wired to the Add button. The value lies between 0 and the designer
        /// maximum of 1000000, is stored as text, and duplicates are not rejected.
        /// </summary>
        private void buttonAddExitCodeIT_Click_1(object sender, EventArgs e)
        {
            string itemToAdd = numericUpDownExitCode.Value.ToString();

            listBoxExitCodesIT.Items.Add(itemToAdd);

            numericUpDownExitCode.Focus();
        }

        private void buttonDeleteExitCode_Click(object sender, EventArgs e)
        {
            if (listBoxExitCodesIT.SelectedIndex >= 0)
            {
                listBoxExitCodesIT.Items.RemoveAt(listBoxExitCodesIT.SelectedIndex);
            }
        }

        /// <summary>
        /// Only the first selected row is removed. Its Tag GUID finds the matching array in
        /// InstallTaskConditionList. Because each GUID is new, at most one entry matches.
        /// </summary>
        private void buttonDeleteCondition_Click(object sender, EventArgs e)
        {
            if (listViewConditionsIT.SelectedItems.Count != 0)
            {
                // Condition aus Voraussetzungslist holen
                if (InstallTaskConditionList.Count != 0)
                {
                    for (int i = 0; i < InstallTaskConditionList.Count; i++)
                    {
                        if (InstallTaskConditionList[i][0] == listViewConditionsIT.SelectedItems[0].Tag.ToString())
                        {
                            InstallTaskConditionList.RemoveAt(i);
                        }
                    }
                }
                listViewConditionsIT.SelectedItems[0].Remove();
            }
        }

        /// <summary>
        /// Pressing Enter in the number box adds its current value, just as the Add button does.
        /// </summary>
        private void NumericUpDownExitCode_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                string itemToAdd = numericUpDownExitCode.Value.ToString();

                listBoxExitCodesIT.Items.Add(itemToAdd);

                numericUpDownExitCode.Focus();
            }
        }
    }
}
