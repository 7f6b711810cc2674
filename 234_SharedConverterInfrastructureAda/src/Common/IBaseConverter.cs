using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.ApplicationServices.Common;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.ProductFilter;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.Common
{
    /// <summary>
    /// Defines the IBaseConverter Interface
    /// </summary>
    public interface IBaseConverter : IReadOnlyBaseConverter, IReadOnlyNamedIdentifiable
    {
        /// <summary>
        /// Deletes the selected product and the options for given converter
        /// </summary>
        void DeleteSelectedProductAndOptions();

        /// <summary>
        /// Sets the ValidationState
        /// </summary>
        /// <param name="validationState">ValidationState</param>
        void SetValidationState(ValidationState validationState);

        /// <summary>
        /// Deletes the ValidationState
        /// </summary>             
        void DeleteValidationState();

        /// <summary>
        /// Deletes the validation result.
        /// </summary>
        void DeleteValidationResult();

        /// <summary>
        /// Stores the result of a converter validation. It pairs with DeleteValidationResult and
        /// GetValidationResult.
        /// </summary>
        void SetValidationResult(IConverterValidationResult converterValidationResult);

        /// <summary>
        /// Sets the product filter.
        /// </summary>
        /// <param name="selectionFilterCriterias">The information which product selection filter criteria should be set.</param>
        /// <param name="rangeFilterCriterias">The information which range filter criteria should be set.</param>
        void SetProductFilterSettings(List<SelectionFilterCriteria> selectionFilterCriterias, List<RangeFilterCriteria> rangeFilterCriterias);
    }
}
