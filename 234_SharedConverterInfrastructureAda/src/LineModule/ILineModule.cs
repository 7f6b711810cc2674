/*
 * Adds the write operations for a line module device on top of its read-only view. These cover
 * choosing the base type and options, either standalone or for a combi arrangement, and saving
 * dialog results. They also record axis validation state and results, apply article updates and
 * migrations, and set the transformer winding and parallel connection counts. Several setters here
 * pair with getters on IReadOnlyLineModule, such as those for axis validation state, transformer
 * windings and parallel connections.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule
{
    /// <summary>
    /// Defines the ILineModule Interface
    /// </summary>
    public interface ILineModule : IReadOnlyLineModule, IBaseConverter, IEquipmentInfoProvider, IExpanderStateStoreDevice, IExpanderStateStoreReadOnlyDevice, IConverterDataChecker
    {
        #region Business Methods

        /// <summary>
        /// Sets the selected base type and options of the line module
        /// </summary>
        /// <param name="baseTypeData">The basetype of the line module</param>
        /// <param name="configuration">The configuration/options</param>
        void SetSelectedBaseTypeAndOptions(LineModuleBaseTypeData baseTypeData, IConfiguration configuration);
		 
        /// <summary>
        /// Combi counterpart of the setter above. It takes the new and the current combi base type
        /// side by side, along with temporary slot assignments, the DC link voltage, filter
        /// settings, axis transform results and a low output frequency flag.
        /// </summary>
        void SetSelectedBaseTypeAndOptions4Combi(CombiBaseTypeData baseTypeData, CombiBaseTypeData currentBaseTypeData, IConfiguration configuration, IEnumerable<CombiAssignmentSlot> tempSlots, double dcLinkVoltage, ProductFilterSettings productFilterSettings, IReadOnlyList<AxisTransformResult> axisTransformResults, bool considerLowOutputFrequency);

        /// <summary>
        /// Saves the configure dialog results into the converter
        /// </summary>
        /// <param name="configuration">The configuration/options which should be saved</param>
        void SaveConfiguration(IConfiguration configuration);

        void SetUpdatedArticles(IEnumerable<UpdatedDeviceArticles> updatedArticles);

        /// <summary>
        /// Pairs the article updates with a new parallel connection count but takes no graph,
        /// unlike UpdateNumberOfParallelConnectionsInTransaction below.
        /// </summary>
        void SetNumberOfParallelConnectionsWithUpdateArticles(IEnumerable<UpdatedDeviceArticles> updatedArticles, int numberOfParallelConnections);

        void SetAxisValidationState(ValidationState validationState);

        /// <summary>
        /// Receives the axesToCleanOut names together with the result; DeleteAxisValidationResult
        /// accepts the same kind of list.
        /// </summary>
        void SetAxisValidationResult(AxisValidationResult result, IEnumerable<string> axesToCleanOut);

        void SetMigratedLineModuleProduct(string migratedFullBaseType, string migratedFullArticle, BaseLineModuleProductData successorProductData, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);

        /// <summary>
        /// Counterpart of SetAxisValidationState, read back through GetAxisValidationState.
        /// </summary>
        void DeleteAxisValidationState();

        void DeleteAxisValidationResult(IEnumerable<string> axesToCleanOut);

        /// <summary>
        /// Read back through GetNumberOfTransformerWinding, which documents it as the windings per
        /// phase on the transformer's output side.
        /// </summary>
        void SetNumberOfTransformerWinding(int numberOfTransformerWinding);

        /// <summary>
        /// Graph-taking variant of SetNumberOfParallelConnectionsWithUpdateArticles that works
        /// inside a transaction on the given graph.
        /// </summary>
        void UpdateNumberOfParallelConnectionsInTransaction(IGraph graph, IEnumerable<UpdatedDeviceArticles> updatedArticles, int numberOfParallelConnections);

        #endregion
    }
}
