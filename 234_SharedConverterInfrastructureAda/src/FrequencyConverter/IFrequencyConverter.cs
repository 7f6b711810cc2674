using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Common.DomainModel.Commons;
using System;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter
{
    /// <summary>
    /// Defines the FrequencyConverter Interface
    /// </summary>
    public interface IFrequencyConverter : IReadOnlyFrequencyConverter, IConverter, IExpanderStateStoreDevice, IExpanderStateStoreReadOnlyDevice, IEquipmentInfoProvider
    {
        #region Properties

        /// <summary>
        /// Gets the Sub Entity DriveCliq
        /// </summary>
        IDriveCliqAdapter DriveCliq { get; }

        #endregion

        #region Business Methods

        /// <summary>
        /// Sets the selected base type and options 
        /// </summary>
        /// <param name="baseTypeInformation">The basetype information which should be set</param>
        /// <param name="configuration">The configuration/options which should be set</param>
        void SetSelectedBaseTypeAndOptions(FreqConvBasetypeInformation baseTypeInformation, IConfiguration configuration);

        /// <summary>
        /// Sets the extra rated current
        /// </summary>
        /// <param name="extraRatedCurrent">The double value of the extra rated current which should be set</param>
        void SetExtraRatedCurrent(NumericInputValue extraRatedCurrent);

        /// <summary>
        /// Sets extra peak current
        /// </summary>
        /// <param name="extraPeakCurrent">The double value of the extra peak current which should be set</param>
        void SetExtraPeakCurrent(NumericInputValue extraPeakCurrent);

        /// <summary>
        /// Saves the configure dialog results into the converter and it's AxisContainers
        /// </summary>
        /// <param name="configuration">The configuration/options which should be saved</param>
        void SaveConfiguration(IConfiguration configuration);

        /// <summary>
        /// Sets the base type information of the converter.
        /// </summary>
        /// <param name="basetypeInformation">The base type information which should be set</param>
        /// <param name="graph">The graph in which the transaction shall be started.</param>
        void SetBaseTypeInformationInTransaction(FreqConvBasetypeInformation basetypeInformation, IGraph graph);

        /// <summary>
        /// Updates the converter articles.
        /// </summary>
        /// <param name="articles">List of articles to be set.</param>
        /// <param name="device">Device</param>
        /// <param name="graphAccessor">The graph accessor.</param>
		/// <param name="articleContainerCallbackAction">The optional callback action to set additional properties from converter to ArticleContainer.</param> 
        void UpdateFreqConvArticlesInTransaction(List<ArticleWithQuantity> articles, IDevice device,
			IReadOnlyGraph graphAccessor, System.Action<IArticleContainer> articleContainerCallbackAction = null);

        /// <summary>
        /// Sets the converters dq container for a frequency converter device with the given ConverterConfigurationConsequences object
        /// </summary>
        /// <param name="converterConseq">The converterConseq which function calls should be called in the dqContainer of the frequencyConverter</param>
        /// <param name="graph">The graph in which the transaction shall be started.</param>
        void UpdateFreqConvDqContainerInTransaction(IDevice fcDevice, ConverterConfigurationConsequences converterConseq, IGraph graph);
        /// <summary>
        /// Deletes the external DQ-Articles of the given Frequency Converter device.   
        /// </summary>
        /// <param name="graph">The new graph</param>
        void DeleteFreqConvNonConfigDqArticlesAndExternalDqConnectionsInTransaction(IGraph graph, IDevice fcDevice);

        /// <summary>
        /// Applies article changes that were worked out for this device.
        /// </summary>
        void SetUpdatedArticles(IEnumerable<UpdatedDeviceArticles> updatedArticles);

        /// <summary>
        /// Replaces the product with its migration successor. The successor data and short family
        /// description define the new base type, and the updated articles give the matching article
        /// list. The flag decides whether a series is selected as part of the migration.
        /// </summary>
        void SetMigratedFrequencyConverterProduct(string migratedFullArticle, Shared.Converter.DomainModel.FrequencyConverter.ProductData.FreqConvProductData successorBaseTypeData, string productFamilyShortDescription, IReadOnlyList<UpdatedDeviceArticles> updatedArticles, bool withSeriesSelection);

        #endregion
    }
}
