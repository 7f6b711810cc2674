using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Converter.DomainModel.MotorModule;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule
{
    /// <summary>
    /// Defines the IReadOnlyLineModule Interface
    /// </summary>
    public interface IReadOnlyLineModule : IReadOnlyBaseConverter
    {
        #region Business Methods

        /// <summary>
        /// True if a update is needed for the LineModule product information.
        /// </summary>
        /// <param name="baseTypeData">The basetype data</param>
        /// <returns>true if the information from converter and basetypeData are different, false if converter and baseTypeData have the same information.</returns>
        bool IsUpdateNeeded4LineModuleBaseTypeInformation(LineModuleBaseTypeData baseTypeData);

        /// <summary>
        /// Id of the control unit assigned to this line module.
        /// </summary>
        string GetAssignedControlUnitId();

        /// <summary>
        /// Combi queries: config item candidates, persisted assignment slots and assigned axes with
        /// their slot type.
        /// </summary>
        IEnumerable<ConfigItem> GetConfigItemCandidates();
        TypeOfConstruction GetTypeOfConstruction();
        IEnumerable<CombiAssignmentSlot> GetPersistedCombiAssignmentSlots();
        /// <summary>
        /// Looks up a persisted slot by axis id.
        /// </summary>
        CombiAssignmentSlot GetPersistedCombiAssignmentSlot(string axisId);
        bool HasPersistedCombiAssignmentSlots();
        Dictionary<string, CombiSlotType> GetAssignedAxes();
        ProductFilterSettings GetCombiFilterSettings();
        /// <summary>
        /// Read side of SetAxisValidationState and SetAxisValidationResult.
        /// </summary>
        ValidationState GetAxisValidationState();
        AxisValidationStatus GetAxisValidationResult();

        /// <summary>
        /// The number of windings per phase at the output side 
        /// of the transformer directly connected to the line module. (Parameter 0370)
        /// </summary>
        int GetNumberOfTransformerWinding();

        /// <summary>
        /// Read side of the parallel connection count set in ILineModule.
        /// </summary>
        int GetNumberOfParallelConnections();

        /// <summary>
        /// Ids of the primary article containers of this line module.
        /// </summary>
        IEnumerable<string> GetPrimaryArticleContainerIds();

        /// <summary>
        /// Resolves the original motor module of an axis from the given graph.
        /// </summary>
        OriginalMotorModule GetOriginalMotorModule(IGraph graph, string axisId);

        #endregion
    }
}
