/*
 * Lists the kinds of wizard step. A factory creates the UserControlDefault for a StepType, and
 * GetSteps returns the steps as an indexed list, so their order is kept.
 */
using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    enum StepType
    {
        StepSccmSite,
        StepApplication,
        StepDeploymentType,
        StepCollection,
        StepSupersedence,
        StepSummary,
        StepRegister,
        StepFinish,
        StepApplicationSelection,
        StepLauncherVersion,
        StepLauncherMsiParam,
        StepPrepareLauncherConfig,
        StepSummaryLauncherConfig,
    }
    internal interface IStepFactory
    {
        UserControlDefault CreateStep(StepType stepType);
        IList<StepType> GetSteps();
    }
}
