/*
 * Shows one wizard step at a time. A button press, or Next on Load, goes to the step controller's
 * Exec, which returns a status and the current step. The form swaps in a new step, reports a
 * failure message, and shows only the buttons the step lists, plus Close on the last step. Command
 * lists can also arrive through OnNewCommands from a worker thread, so ShowCommands moves them
 * onto the UI thread.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// The wizard window: hosts the current step under its title, offers the buttons of its
    /// NextCommands and sends them to the step controller. A failed step shows its message.
    /// </summary>
    internal class WizardForm : Form
    {
        private readonly IStepController stepController;
        private readonly Dictionary<Cmd, Button> buttons = new Dictionary<Cmd, Button>();
        private Label labelTitle;
        private Panel panelStep;

        public WizardForm(IStepController stepController)
        {
            this.stepController = stepController;
            this.InitializeComponent();
            // Subscribed before the first step is made, so that every step's commands reach here.
            this.stepController.OnNewCommands += this.ShowCommands;
            // Sending Next on Load is what brings up the first step.
            this.Load += (sender, e) => this.Exec(Cmd.Next);
        }

        private void Exec(Cmd cmd)
        {
            if (cmd == Cmd.Close)
            {
                this.Close();
                return;
            }

            UserControlDefault step;
            Status status = this.stepController.Exec(cmd, out step);
            // A failure with an empty message stays silent.
            if (!status.Success && !string.IsNullOrEmpty(status.Message))
            {
                MessageBox.Show(this, status.Message);
            }

            // A step that is already shown keeps its place. Only a different step replaces the
            // panel and the title.
            if (!this.panelStep.Controls.Contains(step))
            {
                this.panelStep.Controls.Clear();
                step.Dock = DockStyle.Fill;
                this.panelStep.Controls.Add(step);
                this.labelTitle.Text = step.Title;
            }
            // The last step offers Close besides its own commands.
            var commands = new List<Cmd>(step.NextCommands);
            if (this.stepController.IsLastStep())
            {
                commands.Add(Cmd.Close);
            }
            this.ShowCommands(commands);
        }

        /// <summary>
        /// May come from a worker thread.
        /// </summary>
        private void ShowCommands(List<Cmd> commands)
        {
            if (this.InvokeRequired)
            {
                // Calls this method again on the UI thread with the same list.
                this.BeginInvoke(new NewCommands(this.ShowCommands), commands);
                return;
            }
            foreach (var button in this.buttons)
            {
                // For example, the list Back and Next hides Close and Cancel.
                button.Value.Visible = commands.Contains(button.Key);
            }
        }

        /// <summary>
        /// Right-to-left flow puts Close at the far right and Back at the left. Each button's text
        /// is its command name.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new Label { Dock = DockStyle.Top, Height = 32, Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold), Padding = new Padding(6) };
            this.panelStep = new Panel { Dock = DockStyle.Fill };
            var panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            foreach (Cmd cmd in new[] { Cmd.Close, Cmd.Cancel, Cmd.Next, Cmd.Back })
            {
                var button = new Button { Text = cmd.ToString(), Visible = false };
                button.Click += (sender, e) => this.Exec(cmd);
                this.buttons[cmd] = button;
                panelButtons.Controls.Add(button);
            }

            this.SuspendLayout();
            this.Controls.Add(this.panelStep);
            this.Controls.Add(panelButtons);
            this.Controls.Add(this.labelTitle);
            this.ClientSize = new Size(1100, 720);
            this.Text = "Registration Wizard";
            this.ResumeLayout(false);
        }
    }
}
