/*
 * Drives a wizard through an ordered list of step types taken once from the factory, and holds
 * only the step control currently shown. Exec routes Next, Back and Cancel to private handlers.
 * These ask the factory for a control by step type, pass the controller's OnNewCommands handlers
 * to each control they show and call Init on it. Next validates the current step before moving
 * forward, while Back moves without validating. Steps whose SkipThisStep is set are passed over in
 * both directions, and Cancel jumps straight to the last step type in the list.
 */
namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    using System;
    using System.Collections.Generic;

    internal class StepController : IStepController
    {
        private IStepFactory stepFactory;
        private IList<StepType> steps;
        private UserControlDefault currentControl;

        public StepController(IStepFactory stepFactory)
        {
            this.stepFactory = stepFactory;
            this.steps = stepFactory.GetSteps();
            // Null means no step has been shown yet, so the first Next starts from index 0 without
            // validating anything.
            this.currentControl = null;
        }

        /// <summary>
        /// Handlers must be attached before navigating, because each control receives the delegate
        /// value held when it is wired; later subscriptions reach only controls shown after that.
        /// </summary>
        public event NewCommands OnNewCommands;

        public Status Exec(Cmd cmd, out UserControlDefault nextUserControl)
        {
            switch (cmd)
            {
                case Cmd.Next:
                    return this.Next(out nextUserControl);
                case Cmd.Back:
                    return this.Back(out nextUserControl);
                case Cmd.Cancel:
                    return this.Cancel(out nextUserControl);
                default:
                    throw new ArgumentException(string.Format("unknown cmd '{0}'", cmd));
            }
        }

        public bool IsLastStep()
        {
            // Needs a current control, so it is meaningful only after the first Next.
            return this.steps.IndexOf(this.currentControl.StepType) == this.steps.Count - 1;
        }

        public bool IsFirstStep()
        {
            int index = this.steps.IndexOf(this.currentControl.StepType);

            // Walks backwards from the step before the current one and returns true when every
            // earlier step reports SkipThisStep; with steps A (skippable) and B (current), only A
            // is checked. Unlike SetNextControl, this check ignores validation.
            for (int i = index - 1; i >= 0; i--)
            {
                if (this.stepFactory.CreateStep(this.steps[i]).SkipThisStep == false)
                    return false;
            }

            return true;
        }

        private Status Next(out UserControlDefault nextUserControl)
        {
            Status status = new Status(true);

            if (this.currentControl != null)
                status = this.currentControl.DoValidate();

            // A failed validation leaves the current control in place, and the failure status goes
            // back to the caller.
            if (status.Success)
                this.SetNextControl();

            nextUserControl = this.currentControl;

            return status;
        }

        private Status Back(out UserControlDefault nextUserControl)
        {
            Status status = new Status(true);

            this.SetPreviousControl();

            nextUserControl = this.currentControl;
            return status;
        }

        private Status Cancel(out UserControlDefault nextUserControl)
        {
            this.currentControl.DoCancel();

            // Cancel lands on the last step type in the list, whatever the current position.
            this.currentControl = this.stepFactory.CreateStep(this.steps[this.steps.Count - 1]);
            this.currentControl.OnNewCommands += this.OnNewCommands;
            this.currentControl.Init();

            nextUserControl = this.currentControl;
            return new Status(true);
        }

        private void SetNextControl()
        {
            int index = this.currentControl == null ? 0 : this.steps.IndexOf(this.currentControl.StepType) + 1;

            bool foundControl = false;
            while (index < this.steps.Count && !foundControl)
            {
                UserControlDefault userControl = this.stepFactory.CreateStep(this.steps[index]);
                userControl.OnNewCommands += this.OnNewCommands;

                // A skippable step is still shown when its own validation fails, so it cannot be
                // passed over while its data is missing. If no later step qualifies, the current
                // control stays and Next returns it again.
                if (!userControl.SkipThisStep || !userControl.DoValidate().Success)
                {
                    this.currentControl = userControl;
                    this.currentControl.Init();

                    foundControl = true;
                }

                index++;
            }
        }

        private void SetPreviousControl()
        {
            int index = this.steps.IndexOf(this.currentControl.StepType) - 1;

            bool foundControl = false;
            while (index >= 0 && !foundControl)
            {
                UserControlDefault userControl = this.stepFactory.CreateStep(this.steps[index]);
                userControl.OnNewCommands += this.OnNewCommands;

                // Going back ignores validation results; if no earlier step qualifies, the current
                // control stays.
                if (!userControl.SkipThisStep)
                {
                    this.currentControl = userControl;
                    this.currentControl.Init();

                    foundControl = true;
                }

                index--;
            }
        }
    }
}
