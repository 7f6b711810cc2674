using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Converter.ApplicationServices.Common;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule
{
    /// <summary>
    /// Defines the MotorModule Interface
    /// </summary>
    public interface IMotorModule : IReadOnlyMotorModule, IConverter, IEquipmentInfoProvider, IExpanderStateStoreDevice, IExpanderStateStoreReadOnlyDevice
    {
        #region Business Methods

        /// <summary>
        /// Sets the selected base type and options of the motor module
        /// </summary>
        /// <param name="baseTypeData">The basetype of the motor module</param>
        /// <param name="configuration">The configuration/options</param>
        /// <param name="isReassigned">Determines whether the motor module is reassigned automatically</param>
        void SetSelectedBaseTypeAndOptions(MotorModuleBaseTypeData baseTypeData, IConfiguration configuration, bool isReassigned);

        /// <summary>
        /// Same inputs as SetSelectedBaseTypeAndOptions, but the primary article is not set.
        /// </summary>
        void SetSelectedBaseTypeAndOptionsWithoutPrimaryArticle(MotorModuleBaseTypeData baseTypeData, IConfiguration configuration, bool isReassigned);

        /// <summary>
        /// Saves the configure dialog results into the converter and it's LineContainer
        /// </summary>
        /// <param name="configuration">The configuration/options which should be saved</param>
        void SaveConfiguration(IConfiguration configuration);

        /// <summary>
        /// Applies article changes that were worked out for this motor module.
        /// </summary>
        void SetUpdatedArticles(IEnumerable<UpdatedDeviceArticles> updatedArticles);
        
        /// <summary>
        /// Lower bound of the pulse frequency range. Null is a possible answer.
        /// </summary>
        double? GetMinPulseFrequency();

        /// <summary>
        /// Upper bound of the pulse frequency range. Null is a possible answer.
        /// </summary>
        double? GetMaxPulseFrequency();

        /// <summary>
        /// The nullable arguments are optional inputs to the device name.
        /// </summary>
        void UpdateDeviceNameInTransaction(IDevice device, bool? isDoubleMotorModule, string seriesNameShort, double? ratedCurrent, double? maxCurrent);

        /// <summary>
        /// Replaces the product with its migration successor. Both the migrated base type and the
        /// migrated article are passed along with the successor data.
        /// </summary>
        void SetMigratedMotorModuleProduct(string migratedFullBaseType, string migratedFullArticle, MotorModuleProductData successorBaseTypeData, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);

        /// <summary>
        /// Changes the type of construction on a device that must already be writable.
        /// </summary>
        void UpdateTypeOfConstructionInTransaction(IGraph graph, IDevice writableDevice, TypeOfConstruction typeOfConstruction);

        /// <summary>
        /// Copies the articles within a transaction on the given graph.
        /// </summary>
        void CopyArticlesInTransaction(IGraph graph);

        /// <summary>
        /// Sets the base type from order number and series within a transaction on the given graph.
        /// </summary>
        void SetBaseTypeInformationInTransaction(IDevice device, string orderNumber, string series, int seriesId, IGraph graph);

        #endregion
    }
}
