/*
 * Builds one deployment entry from a language, an architecture, an installation type and a
 * configuration name, and appends it to a list view supplied by the caller. The constructor fills
 * the three drop-downs, selects their first items and sets the localized labels. The Add handler
 * parses the selections, rejects an entry whose info equals an existing row's Tag, then adds a row
 * and closes. Keystroke filtering and the text-change check together keep Add disabled while the
 * configuration name is invalid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velvenor.ZenveVik.App.Common;

namespace Velvenor.ZenveVik.App.CreateFolder {
  internal partial class FormAddDeployment : Form {
    private ListView listView;
    
    public FormAddDeployment(ListView listView, IEnumerable<string> languages) {
      if (listView == null) {
        throw new ArgumentNullException("listView");
      }
      InitializeComponent();
      InitSelectorLanguage(languages);
      InitSelectorArchitecture();
      InitSelectorInstallType();
      this.listView = listView;
      this.SetLanguage();
    }
    void SetLanguage()
    {
      Text = LanguageManager.GetString(MLExpression.AddDeployment_Title);
      labelLanguange.Text = LanguageManager.GetString(MLExpression.AddDeployment_Language) + ":";
      labelArchitecture.Text = LanguageManager.GetString(MLExpression.AddDeployment_Architecture) + ":";
      labelInstallType.Text = LanguageManager.GetString(MLExpression.AddDeployment_Type) + ":";
      labelConfigurationName.Text = LanguageManager.GetString(MLExpression.AddDeployment_Configuration) + ":";
    }
    /// <summary>
    /// "ML" is always first and selected by default, and any "ML" in languages is skipped so it
    /// appears once; {"de","ML","fr"} gives ML, de, fr.
    /// </summary>
    private void InitSelectorLanguage(IEnumerable<string> languages) {
      selectorLanguage.Items.Add("ML");
      foreach (var language in languages) {
        if (language != "ML") {
          selectorLanguage.Items.Add(language);
        }
      }
      selectorLanguage.SelectedIndex = 0;
    }

    private void InitSelectorArchitecture() {
      // Items are the enum member names, and the selected text is later passed to
      // ArchitectureFormatter.Parse.
      foreach (var architecture in Enum.GetNames(typeof(Architecture))) {
        selectorArchitecture.Items.Add(architecture);
      }
      // Setting SelectedIndex to 0 on an empty ComboBox throws, hence the count check.
      if (selectorArchitecture.Items.Count > 0) {
        selectorArchitecture.SelectedIndex = 0;
      }
    }

    private void InitSelectorInstallType() {
      foreach (var installType in Enum.GetNames(typeof(InstallationType))) {
        selectorInstallType.Items.Add(installType);
      }
      if (selectorInstallType.Items.Count > 0) {
        selectorInstallType.SelectedIndex = 0;
      }
    }

    private void ButtonAddClicked(object sender, EventArgs e) {
      try {
        string language = selectorLanguage.Text;
        Architecture architecture = ArchitectureFormatter.Parse(selectorArchitecture.Text);
        InstallationType installType = InstallationTypeFormatter.Parse(selectorInstallType.Text);
        string configuration = textBoxConfigruationName.Text;
        var info = new DeploymentTypeInfo(installType, language, architecture, configuration);
        // On a match, the message names the entry and the dialog stays open.
        foreach (ListViewItem item in listView.Items) {
          if (item != null && item.Tag.Equals(info)) {
            MessageBox.Show(string.Format(LanguageManager.GetString(MLExpression.AddDeployment_ItemAlreadyExist), info.DisplayName));
            return;
          }
        }

        // The Tag keeps the info object so later duplicate checks compare against it.
        var lvItem = new ListViewItem(new [] { info.Language, info.Architecture.ToString(), info.InstallationType.ToString(), info.ConfigurationName });
        lvItem.Tag = info;
        listView.Items.Add(lvItem);
        Close();
      }
      catch (Exception exc) {
        // Any exception from parsing or building the info is shown as a message and leaves the
        // dialog open.
        MessageBox.Show(exc.Message);
      }
    }

    private void TextBoxConfigruationNameKeyPressed(object sender, KeyPressEventArgs e) {
      // Pasted text raises no KeyPress, so TextChanged repeats the check on the whole text.
      if (!InputValidator.IsValidChar(e.KeyChar)) {
        e.Handled = true;
      }
    }

    private void TextBoxConfigruationNameTextChanged(object sender, EventArgs e) {
      TextBox textBox = (TextBox) sender;
      if (InputValidator.IsValidString(textBox.Text)) {
        textBox.BackColor = System.Drawing.Color.White;
        buttonAdd.Enabled = true;
      }
      else {
        textBox.BackColor = System.Drawing.Color.FromArgb(255, 100, 100);
        buttonAdd.Enabled = false;
      }
    }
  }
}
