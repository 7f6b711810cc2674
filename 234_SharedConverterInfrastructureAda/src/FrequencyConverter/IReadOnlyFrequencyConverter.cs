using System.Collections.Generic;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter
{
    /// <summary>
    /// Defines the FrequencyConverter Interface
    /// </summary>
    public interface IReadOnlyFrequencyConverter : IReadOnlyConverter
    {
        #region Properties

        /// <summary>
        /// Gets the Sub Entity DriveCliq
        /// </summary>
        IReadOnlyDriveCliqAdapter DriveCliq { get; }

        #endregion

        #region Business Methods

        /// <summary>
        /// Determines whether [is update needed for frequency converter base type information].
        /// </summary>
        /// <param name="baseTypeInformation">The base type information.</param>
        /// <returns></returns>
        bool IsUpdateNeeded4FreqConvBaseTypeInformation(FreqConvBasetypeInformation baseTypeInformation);

        /// <summary>
        /// Determines whether [is update needed for frequency converter dq container] with the given consequences.
        /// </summary>
        /// <param name="converterConseq">The converterConseq which function calls should be checked in the dqContainer of the frequencyConverter</param>
        /// <returns></returns>
        bool IsUpdateNeeded4FreqConvDqContainer(ConverterConfigurationConsequences converterConseq);

        /// <summary>
        /// Determines whether [is delete needed for Frequency Converter non config DQ articles].
        /// </summary>
        /// <param name="freqConvConfiguration">The frequency converter configuration</param>
        /// <returns></returns>
        bool IsDeleteNeeded4FreqConvNonConfigDqArticles(IConfiguration freqConvConfiguration);

        /// <summary>
        /// Validation state of the auxiliary current consumption check.
        /// </summary>
        ValidationState GetValidateAuxCurrentConsumptionValidationState();

        /// <summary>
        /// Try pattern: the return value says whether the 24V extra rated and peak currents are
        /// present. The out values are meaningful only when it returns true.
        /// </summary>
        bool TryGetExtraCurrentsFor24V(out NumericInputValue extraRatedCurrent, out NumericInputValue extraPeakCurrent);

        /// <summary>
        /// True when the converter is connected to a 24V network.
        /// </summary>
        bool IsConnectedToNetwork24V();

        /// <summary>
        /// Result state of the configuration engine for this converter.
        /// </summary>
        ResultState GetConfigurationEngineStatus();

        /// <summary>
        /// Null is a valid answer, so callers must handle a missing DC link voltage.
        /// </summary>
        double? GetMaxDcLinkVoltage();

        /// <summary>
        /// Product id of the selected base type, which is also held in
        /// FreqConvBasetypeInformation.ProductId.
        /// </summary>
        FreqConvProductId GetSelectedProductId();

        /// <summary>
        /// True when a CUA is part of the configuration.
        /// </summary>
        bool HasCuaConfigured();

        /// <summary>
        /// Looks up product data for the given order number.
        /// </summary>
        FreqConvProductData GetProductData(string orderNumber);

        (int smc10Quantity, int smc20Quantity, int smc30Quantity) GetSelectedCabinetOptionSmcInfo();

        /// <summary>
        /// Hub articles, kept apart from the list returned by GetArticles.
        /// </summary>
        IEnumerable<ArticleWithQuantity> GetHubArticles();

        #endregion
    }
}
