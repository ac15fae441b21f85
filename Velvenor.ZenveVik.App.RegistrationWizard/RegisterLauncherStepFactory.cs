/*
 * Supplies the wizard pages for registering a launcher: version, MSI parameters, summary,
 * register, finish. GetSteps fixes that order, and CreateStep builds the matching user control.
 * All controls share one config manager, cache manager and SCCM proxy, so later pages read what
 * earlier ones stored in the caches.
 */
using System;
using System.Collections.Generic;

using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    class RegisterLauncherStepFactory : IStepFactory
    {
        private IConfigManager configManager;
        private IProductVariableResolver productVariableResolver;
        private ICacheManager cacheManager;
        private SccmProxy sccmProxy;

        public RegisterLauncherStepFactory(IConfigManager configManager, IProductVariableResolver productVariableResolver, ICacheManager cacheManager, SccmProxy sccmProxy)
        {
            this.configManager = configManager;
            this.productVariableResolver = productVariableResolver;
            this.cacheManager = cacheManager;
            this.sccmProxy = sccmProxy;
        }

        /// <summary>
        /// Any step type outside the five in GetSteps throws ArgumentException.
        /// </summary>
        public UserControlDefault CreateStep(StepType stepType)
        {
            switch (stepType)
            {
                case StepType.StepLauncherVersion:
                    // The version page is the only one here that is given the product variable
                    // resolver.
                    return new UserControlLauncherVersion(stepType, configManager, cacheManager, sccmProxy, productVariableResolver);
                case StepType.StepLauncherMsiParam:
                    return new UserControlLauncherMsiParam(stepType, configManager, cacheManager, sccmProxy);
                case StepType.StepSummary:
                    // The summary and register pages take an extra true argument.
                    return new UserControlStepSummary(stepType, configManager, cacheManager, sccmProxy, true);
                case StepType.StepRegister:
                    return new UserControlStepRegister(stepType, configManager, cacheManager, sccmProxy, true);
                case StepType.StepFinish:
                    return new UserControlStepFinish(stepType, configManager, cacheManager, sccmProxy);
                default:
                    throw new ArgumentException(string.Format("unknown stepType '{0}'", stepType));
            }
        }

        public IList<StepType> GetSteps()
        {
            // A fresh list on each call; the list order is the page order.
            return new List<StepType>() { StepType.StepLauncherVersion, StepType.StepLauncherMsiParam, StepType.StepSummary, StepType.StepRegister, StepType.StepFinish };
        }
    }
}
