/*
 * Creates the wizard pages for registering an application and defines their order. CreateStep maps
 * each StepType to its user control, giving every page the config manager, cache manager and Sccm
 * proxy. Only the deployment type and collection pages also receive the product variable resolver.
 * GetSteps lists eight steps from site selection through supersedence, summary and registration to
 * the finish page, and each listed step has a matching case in CreateStep.
 */
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;
using System;
using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    class RegisterApplicationStepFactory : IStepFactory
    {
        private IConfigManager configManager;
        private IProductVariableResolver productVariableResolver;
        private ICacheManager cacheManager;
        private SccmProxy sccmProxy;

        public RegisterApplicationStepFactory(IConfigManager configManager, IProductVariableResolver productVariableResolver, 
            ICacheManager cacheManager, SccmProxy sccmProxy)
        {
            this.configManager = configManager;       
            this.productVariableResolver = productVariableResolver;
            this.cacheManager = cacheManager;
            this.sccmProxy = sccmProxy;
        }

        /// <summary>
        /// The trailing boolean is true for the site and application pages and false for the
        /// summary and register pages. A StepType without a case throws ArgumentException naming
        /// the value.
        /// </summary>
        public UserControlDefault CreateStep(StepType stepType)
        {
            switch (stepType)
            {
                case StepType.StepSccmSite:
                    return new UserControlStepSccmSite(stepType, configManager, cacheManager, sccmProxy, true);
                case StepType.StepApplication:
                    return new UserControlStepApplication(stepType, configManager, cacheManager, sccmProxy, true);
                case StepType.StepDeploymentType:
                    return new UserControlStepDeploymentType(stepType,
                        configManager, cacheManager, sccmProxy, productVariableResolver);
                case StepType.StepCollection:
                    return new UserControlStepCollection(stepType, configManager,
                        cacheManager, sccmProxy, productVariableResolver);
                case StepType.StepSupersedence:
                    return new UserControlStepSupersedence(stepType, configManager, cacheManager, sccmProxy);
                case StepType.StepSummary:
                    return new UserControlStepSummary(stepType, configManager, cacheManager, sccmProxy, false);
                case StepType.StepRegister:
                    return new UserControlStepRegister(stepType, configManager, cacheManager, sccmProxy, false);
                case StepType.StepFinish:
                    return new UserControlStepFinish(stepType, configManager, cacheManager, sccmProxy);
                default:
                    throw new ArgumentException(string.Format("unknown stepType '{0}'", stepType));
            }
        }

        /// <summary>
        /// Returns a new list on each call, so a caller that changes it does not affect later
        /// calls; StepRegister comes after StepSummary and before StepFinish.
        /// </summary>
        public IList<StepType> GetSteps()
        {
            return new List<StepType>()
            {
                StepType.StepSccmSite,
                StepType.StepApplication,
                StepType.StepDeploymentType,
                StepType.StepCollection,
                StepType.StepSupersedence,
                StepType.StepSummary,
                StepType.StepRegister,
                StepType.StepFinish
            };
        }
    }
}
