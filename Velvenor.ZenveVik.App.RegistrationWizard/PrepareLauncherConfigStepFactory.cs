/*
 * Supplies the wizard pages for preparing a launcher configuration. GetSteps gives the fixed
 * order: site, application, prepare, summary, finish. CreateStep builds the user control for each
 * of those step types. Every control receives the same config manager, cache manager and SCCM
 * proxy, so the pages pass data to one another through the shared caches.
 */
using System;
using System.Collections.Generic;

using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    class PrepareLauncherConfigStepFactory : IStepFactory
    {
        private IConfigManager configManager;
        private IProductVariableResolver productVariableResolver;
        private ICacheManager cacheManager;
        private SccmProxy sccmProxy;

        public PrepareLauncherConfigStepFactory(IConfigManager configManager, IProductVariableResolver productVariableResolver, ICacheManager cacheManager, SccmProxy sccmProxy)
        {
            this.configManager = configManager;
            this.productVariableResolver = productVariableResolver;
            this.cacheManager = cacheManager;
            this.sccmProxy = sccmProxy;
        }

        /// <summary>
        /// Only the five types listed by GetSteps are handled; any other type throws
        /// ArgumentException.
        /// </summary>
        public UserControlDefault CreateStep(StepType stepType)
        {
            switch (stepType)
            {
                case StepType.StepSccmSite:
                    // Only the site and application pages take the extra true argument.
                    return new UserControlStepSccmSite(stepType, configManager, cacheManager, sccmProxy, true);
                case StepType.StepApplication:
                    return new UserControlStepApplication(stepType, configManager, cacheManager, sccmProxy, true);
                case StepType.StepPrepareLauncherConfig:
                    return new UserControlStepPrepareLauncherConfig(stepType, configManager, cacheManager, sccmProxy);
                case StepType.StepSummaryLauncherConfig:
                    return new UserControlSummaryLauncherConfig(stepType, configManager, cacheManager, sccmProxy);
                case StepType.StepFinish:
                    return new UserControlStepFinish(stepType, configManager, cacheManager, sccmProxy);
                default:
                    throw new ArgumentException(string.Format("unknown stepType '{0}'", stepType));
            }
        }

        public IList<StepType> GetSteps()
        {
            // A new list is built on every call, so a caller can change it without affecting later
            // calls.
            return new List<StepType>() { StepType.StepSccmSite, StepType.StepApplication, StepType.StepPrepareLauncherConfig, StepType.StepSummaryLauncherConfig, StepType.StepFinish };
        }
    }
}
