using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;
using System;
using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Represente Step factory for launching collection command application
    /// </summary>
    internal class AddCollectionsStepFactory : IStepFactory
    {
        #region Fields

        /// <summary>
        /// Shared by every step this factory creates; they are assigned only here in the
        /// constructor.
        /// </summary>
        private IConfigManager configManager;
        private IProductVariableResolver productVariableResolver;
        private ICacheManager cacheManager;
        private SccmProxy sccmProxy;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddCollectionsStepFactory"/> class.
        /// </summary>
        /// <param name="configManager">Configuration manager</param>
        /// <param name="productVariableResolver">Product variable resolver</param>
        /// <param name="cacheManager">Cache manager</param>
        /// <param name="sccmProxy">SCCM proxy</param>
        public AddCollectionsStepFactory(IConfigManager configManager, IProductVariableResolver productVariableResolver, ICacheManager cacheManager, SccmProxy sccmProxy)
        {
            this.configManager = configManager;
            this.productVariableResolver = productVariableResolver;
            this.cacheManager = cacheManager;
            this.sccmProxy = sccmProxy;
        }

        #endregion Constructors

        /// <summary>
        /// Create a step 
        /// </summary>
        /// <param name="stepType">Step to create</param>
        /// <returns>Step</returns>
        public UserControlDefault CreateStep(StepType stepType)
        {
            // Every value returned by GetSteps needs a case here, otherwise creating that step
            // throws the ArgumentException below.
            switch (stepType)
            {
                case StepType.StepSccmSite:
                    // select SCCM site
                    return new UserControlStepSccmSite(stepType, configManager, cacheManager, sccmProxy, false);

                case StepType.StepApplicationSelection:
                    // select application that perform hotfix
                    return new UserControlStepApplicationSelection(stepType, configManager, cacheManager, sccmProxy);

                // Only the collection step receives the product variable resolver.
                case StepType.StepCollection:
                    // step collection management
                    return new UserControlStepCollection(stepType, configManager, cacheManager, sccmProxy, productVariableResolver);

                case StepType.StepSummary:
                    // step summary 
                    return new UserControlStepSummary(stepType, configManager, cacheManager, sccmProxy, false);

                case StepType.StepRegister:
                    // step application registering
                    return new UserControlStepRegister(stepType, configManager, cacheManager, sccmProxy, false);

                case StepType.StepFinish:
                    // step of application information
                    return new UserControlStepFinish(stepType, configManager, cacheManager, sccmProxy);
            }

            // Reached for any step type without a case in the switch above.
            throw new ArgumentException(string.Format("unknown stepType '{0}'", stepType));
        }

        /// <summary>
        /// Get list of step
        /// </summary>
        /// <returns>Step list</returns>
        public IList<StepType> GetSteps()
        {
            // Each entry must have a matching case in CreateStep. A new list is built on each
            // call, so a caller that changes it does not affect the next call.
            return new List<StepType>
            {
                StepType.StepSccmSite,
                StepType.StepApplicationSelection,
                StepType.StepCollection,
                StepType.StepSummary,
                StepType.StepRegister,
                StepType.StepFinish,
            };
        }
    }
}
