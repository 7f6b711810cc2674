using Shared.Common.Infrastructure.Commons;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.ApplicationServices.Common;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.Common
{
    /// <summary>
    /// Defines the IReadOnlyBaseConverter Interface
    /// </summary>
    public interface IReadOnlyBaseConverter : IReadOnlyNamedIdentifiable
    {
        /// <summary>
        /// Gets the product family of the selected base type.
        /// </summary>
        /// <returns>The name of the product family., Null if no base type is selected.</returns>
        string GetSelectedBaseTypeProductFamily();

        /// <summary>
        /// Gets the series id of the selected base type.
        /// </summary>
        /// <returns>The id of the series., Null if no base type is selected.</returns>
        int? GetSelectedBaseTypeSeriesId();

        /// <summary>
        /// Gets the data identifier of the selected base type.
        /// </summary>
        /// <returns>The data identifier of the selected base type., Null if no base type is selected.</returns>
        BaseProductDataId GetSelectedBaseTypeDataId();

        /// <summary>
        /// Gets the order number of the selected base type.
        /// </summary>
        /// <returns>The order number of the selected base type., Null if no base type is selected.</returns>
        string GetSelectedBaseTypeOrderNumber();

        /// <summary>
        /// Returns the articles of this converter, each with its quantity.
        /// </summary>
        IEnumerable<ArticleWithQuantity> GetArticles();

        /// <summary>
        /// GetOrderNumbersForConfiguration
        /// </summary>
        /// <returns>The orderNumbers</returns>
        IOrderNumbers GetOrderNumbersForConfiguration();

        /// <summary>
        /// Returns the stored validation state, as set by SetValidationState and cleared by
        /// DeleteValidationState.
        /// </summary>
        ValidationState GetValidationState();

        /// <summary>
        /// Gets the validation result.
        /// </summary>
        /// <returns>The ValidationResult, empty list if no ValidationResult is present</returns>
        IConverterValidationResult GetValidationResult();

        /// <summary>
        /// Gets the ProductFilteringSettings.
        /// </summary>
        /// <returns>The ProductFilterSettings.</returns>
        ProductFilterSettings GetProductFilterSettings();

        /// <summary>
        /// Returns the dimensioning specifications.
        /// </summary>
        /// <returns></returns>
        ConverterDimSpecs GetDimensioningSpecifications();

        /// <summary>
        /// Returns true if the supply system (Network) is a low voltage supply system.
        /// </summary>
        /// <returns>True = the supply system (network) is a low voltage supply system</returns>
        bool GetIsLowVoltageSupplySystem();
    }
}
