/*
 * Lists the kinds of cache, mostly wizard steps plus launcher registration, and a lookup that
 * returns an AbstractCache for a given kind.
 */
using Velvenor.ZenveVik.App.Common;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    enum CacheType
    {
        StepSccmSite,
        StepApplication,
        StepDeploymentType,
        StepCollection,
        StepSupersedence,
        StepRegister,
        StepApplicationSelection, 
        LauncherRegistration,
        StepPrepareLauncherConfig,
    }
    interface ICacheManager
    {
        AbstractCache GetCache(CacheType type);
    }
}
