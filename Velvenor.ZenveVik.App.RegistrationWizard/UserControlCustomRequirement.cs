/*
 * Shows one custom requirement as a label with a drop-down list and writes the user's choice back
 * into the requirement. The constructor fills the list, puts an "optional" entry first when the
 * requirement is not required, and preselects the current option. GetRequirement then marks the
 * option whose name equals the chosen text as Selected and clears all the others.
 */
using System;
using System.Windows.Forms;
using Velvenor.ZenveVik.App.Common;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    internal partial class UserControlCustomRequirement : UserControl
    {
        private CustomRequirement customRequirement;

        public UserControlCustomRequirement(CustomRequirement customRequirement)
                    : base()
        {
            this.customRequirement = customRequirement;

            InitializeComponent();
            this.labelRequirementTitle.Text = customRequirement.Name;

            // The extra entry sits at index 0, so option indexes in the list are shifted by one
            // for optional requirements.
            if (!customRequirement.IsRequired)
            {
                this.selectorRequirementValue.Items.Add(LanguageManager.GetString(MLExpression.optional));
            }

            foreach (var option in customRequirement.Options)
            {
                this.selectorRequirementValue.Items.Add(option.Name);
            }

            var selectedOption = customRequirement.Options.SelectedOption;
            if (selectedOption != null)
            {
                // FindStringExact matches the whole name and returns -1 when nothing matches,
                // which leaves the box with no selection.
                this.selectorRequirementValue.SelectedIndex = this.selectorRequirementValue.FindStringExact(selectedOption.Name.ToString());
            }
            else
            {
                // With nothing preselected, index 0 is the "optional" entry for optional
                // requirements and the first option otherwise.
                this.selectorRequirementValue.SelectedIndex = 0;
            }
            // DropDownList stops free typing, so SelectedItem is always one of the strings added
            // above.
            this.selectorRequirementValue.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public CustomRequirement GetRequirement()
        {
            string selectedValue = this.selectorRequirementValue.SelectedItem as string;

            foreach (var option in customRequirement.Options)
            {
                // If the "optional" entry is chosen, no option name matches, and every option ends
                // up not selected.
                option.Selected = option.Name.Equals(selectedValue);
            }

            return this.customRequirement;
        }
    }
}
