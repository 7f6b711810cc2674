/*
 * Hides the PotentialDistribution module when the potential-distribution feature is in its
 * disabled mode and allows everything else. Both overloads ignore the article number and the
 * device and behave identically.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.FeatureFlag;
using Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter.Features;

namespace Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter
{
    public class PotentialDistributionModuleFilter : IApplicationModuleFilter
    {
        private readonly IFeatureService _featureService;
        
        public PotentialDistributionModuleFilter(IFeatureService featureService)
        {
            _featureService = featureService;
        }

        public bool IsAllowed(string module, string forMlfb)
        {
            // Because of short-circuiting, the feature service is consulted only when the module
            // is PotentialDistribution. For that module, DefaultMode gives true and DisabledMode
            // gives false.
            return !IsPotentialDistribution(module) || !ShouldRemovePotentialDistributionModule();
        }

        public bool IsAllowed(string module, Device forDevice)
        {
            return !IsPotentialDistribution(module) || !ShouldRemovePotentialDistributionModule();
        }

        private bool IsPotentialDistribution(string module)
        {
            return module == "PotentialDistribution";
        }

        private bool ShouldRemovePotentialDistributionModule()
        {
            return _featureService.GetMode(PotentialDistributionModuleFeature.Instance) == PotentialDistributionModuleFeature.DisabledMode;
        }
    }
}
