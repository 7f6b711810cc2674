using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;

namespace Shared.Converter.DomainServices.Common.Filtering
{
    /// <summary>
    /// Provides methods to filter
    /// </summary>
    public static class BasetypeFilter
    {
        /// <summary>
        /// Checks whether the product is suitable for the selected suitability filters
        /// </summary>
        /// <param name="okApplicability">Applicability result</param>
        /// <param name="suitabilityFilters">Specified filters</param>
        /// <returns>True if the product is suitable for the selected filter</returns>
        public static bool CheckFitsSuitabilityFilters(ValidationResult okApplicability, IEnumerable<BaseTypeSuitabilityFilters> suitabilityFilters)
        {
            // An empty filter set accepts every product, whatever the applicability state.
            if (!suitabilityFilters.Any())
            {
                return true;
            }

            bool ok = StateTranslator.IsResultStateSuitable(okApplicability);
            // A product can match both branches only if both filters are selected; suitable
            // products need SuitableProduct, unsuitable ones need NeedRevision.
            if (ok && suitabilityFilters.Contains(BaseTypeSuitabilityFilters.Suitables))
            {
                return true;
            }

            if (!ok && suitabilityFilters.Contains(BaseTypeSuitabilityFilters.NonSuitables))
            {
                return true;
            }

            return false;
        }
    }
}
