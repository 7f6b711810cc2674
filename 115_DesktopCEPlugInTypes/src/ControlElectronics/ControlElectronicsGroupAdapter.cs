/*
 * Presents a read-only extensible group as a control-electronics group, with its name, ids,
 * control-unit devices and an assigned CPU. Reads go through read-only persistences that the
 * constructor builds once from the backend services graph. Writes go through a persistence built
 * on each call from the graph passed to an InTransaction method. A CPU assignment is kept in two
 * places: a logical connection to the CPU device and an order-number property on the group.
 * Assigning and unassigning therefore update both. Validation state is kept in session storage
 * under fixed state and result keys.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.ControlElectronicsGroup.Persistence;
using Shared.CE.Infrastructure.ControlUnit.Persistence;
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;
using Shared.CE.Infrastructure.Interfaces.Navigators;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.PlugIn.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.CE.PlugIn.Types.ControlElectronics
{
    public sealed class ControlElectronicsGroupAdapter : IControlElectronicsGroup
    {
        /// <summary>
        /// The wrapped group; the name, ids, parent and device queries all read from it.
        /// </summary>
        private readonly IReadOnlyExtensibleGroup _controlElectronics;
        /// <summary>
        /// A handle to the same group built from its id alone, used as the persistence key and as
        /// the source end of CPU connections.
        /// </summary>
        private readonly SizerControlElectronicsGroup _sizerControlElectronicsGroup;
        private readonly ReadOnlyControlElectronicsGroupPersistence _controlElectronicsGroupPersistence;
        private readonly ReadOnlyControlUnitPersistence _controlUnitPersistence;
        private readonly SizerLogicalConnectionWrapper _cpuConnections;
        private readonly ICPUDataProvider _cpuDataProvider;
        private readonly IBrokerStateManager<ControlElectronicsValidationResult> _validateControlElectronics;

        /// <summary>
        /// The read-only interface gets the same manager instance, seen through a read-only type.
        /// </summary>
        IReadOnlyBrokerStateManager<ControlElectronicsValidationResult> IReadOnlyControlElectronicsGroup.ValidateControlElectronics => _validateControlElectronics;
        public IBrokerStateManager<ControlElectronicsValidationResult> ValidateControlElectronics => _validateControlElectronics;

        public string Name => _controlElectronics.GetName();

        public string Id => _controlElectronics.Id;

        /// <summary>
        /// Gives an empty string when the group has no parent, never null.
        /// </summary>
        public string ParentId => _controlElectronics.GetParent()?.Id ?? string.Empty;

        /// <summary>
        /// Id of the first device flagged as the 24 V CE device, or an empty string when there is
        /// none.
        /// </summary>
        public string Ce24VDeviceId => _controlElectronics.GetDevices().FirstOrDefault(x => x.IsCe24V())?.Id ?? string.Empty;

        public ControlElectronicsGroupAdapter(
            IReadOnlyExtensibleGroup controlElectronics,
            IBackendServiceContainer tstServices,
            ICPUDataProvider cpuDataProvider,
            IFeatureToggleState featureToggleState)
        {
            _controlElectronics = controlElectronics;
            _sizerControlElectronicsGroup = new SizerControlElectronicsGroup(_controlElectronics.Id);

            // tstServices may be null; then the reader, the logical navigation and the session
            // storage are passed on as null.
            var reader = tstServices?.Graph.ToPropertyPersistence();

            _controlElectronicsGroupPersistence = new ReadOnlyControlElectronicsGroupPersistence(reader);
            _controlUnitPersistence = new ReadOnlyControlUnitPersistence(reader, featureToggleState);
            _cpuDataProvider = cpuDataProvider;
            var logicalNavigation = tstServices?.Graph.ToLogicalConnectionNavigation();
            _cpuConnections = new SizerLogicalConnectionWrapper(logicalNavigation, _sizerControlElectronicsGroup, LogicalConnectionGuids.ControlElectronicsCPUConnection);
            _validateControlElectronics = new BrokerStateManager<ControlElectronicsValidationResult>(tstServices?.SessionStorage, controlElectronics)
            {
                State = "ControlElectronicsValidationState",
                Result = "ControlElectronicsValidationResult"
            };
        }

        /// <summary>
        /// Id of the first control unit in device order, or an empty string when the group has
        /// none.
        /// </summary>
        public string GetFirstControlUnitDeviceId() => GetFirstControlUnitDevice()?.Id ?? string.Empty;

        public IEnumerable<string> GetAllControlUnitDeviceId() => GetControlUnits().Select(d => d.Id);

        private IReadOnlyDevice? GetFirstControlUnitDevice() => GetControlUnits().FirstOrDefault();

        public IEnumerable<IReadOnlyDevice> GetControlUnits()
        {
            return _controlElectronics.GetDevices().Where(x => x.IsControlUnit());
        }

        public void AssignCPUInTransaction(IGraph graph, string cpuID, string cpuOrderNumber)
        {
            var device = new SizerDevice(cpuID);
            // Only the id matters: if this CPU is already connected, nothing changes, not even the
            // order number.
            if (_cpuConnections.IsExists(device))
            {
                return;
            }
            // Drops any earlier CPU connection and its order number first, so the new CPU replaces
            // the old one instead of being added beside it.
            UnassignCPUInTransaction(graph);
            _cpuConnections.Connect(graph.ToObjectManager(), device);
            // An empty order number writes nothing here, so the property stays deleted after the
            // unassign step.
            SetCpuOrderNumberInTransaction(graph, cpuOrderNumber);
        }

        public void SetCpuOrderNumberInTransaction(IGraph graph, string cpuOrderNumber)
        {
            // Null or empty values are skipped instead of written; UnassignCPUInTransaction
            // deletes the stored number.
            if (string.IsNullOrEmpty(cpuOrderNumber))
            {
                return;
            }

            var writer = graph.ToPersistenceAccessor();
            var persistence = new ControlElectronicsGroupPersistence(writer);

            persistence.SetCpuOrderNumber(_sizerControlElectronicsGroup, cpuOrderNumber);
        }

        public void UnassignCPUInTransaction(IGraph graph)
        {
            // Throws before any connection or property is touched.
            ArgumentNullException.ThrowIfNull(graph);

            if (_cpuConnections.HasConnections())
            {
                _cpuConnections.DisconnectAll(graph.ToObjectManager());
            }

            var writer = graph.ToPersistenceAccessor();
            var persistence = new ControlElectronicsGroupPersistence(writer);

            // The order number is deleted even when no connection existed.
            persistence.DeleteCpuOrderNumber(_sizerControlElectronicsGroup);
        }

        /// <summary>
        /// Object id of the first connection's target; null when nothing is connected.
        /// </summary>
        public string? GetAssignedCPUId() => _cpuConnections.GetConnections().FirstOrDefault()?.GetTarget()?.ObjectId;

        public string? GetAssignedCPUOrderNumber() => _controlElectronicsGroupPersistence.GetCpuOrderNumber(_sizerControlElectronicsGroup);

        public int? GetAssignedCPUSeriesId(string cncSoftware)
        {
            // Null when no order number is stored; it is passed on to the provider as it is.
            var orderNumber = GetAssignedCPUOrderNumber();

            return _cpuDataProvider.GetCPUSeriesId(orderNumber, cncSoftware);
        }

        public IDictionary<ControlUnitType, int> CountControlUnitsByType()
        {
            return GetControlUnits()
                .GroupBy(x => ControlUnitPersistenceMapper.ToDomain(_controlUnitPersistence.GetControlUnitType(new SizerDevice(x.Id))))
                .ToDictionary(g => g.Key, g => g.Count());
        }

        public IDictionary<int, int> CountControlUnitsByInternalId()
        {
            // Units that share an internal id are counted together; for example, two units with id
            // 5 give {5: 2}.
            return GetControlUnits()
                .GroupBy(x => _controlUnitPersistence.GetControlUnitId(new SizerDevice(x.Id)))
                .ToDictionary(g => g.Key, g => g.Count());
        }

        public void SetCmcExportIncludeOrderNumbersInTransaction(IGraph graph, bool includeOrderNumbers)
        {
            // Skips the write when the stored value already equals the request; this check reads
            // the constructor's read-only persistence, not the graph passed in.
            if (_controlElectronicsGroupPersistence.GetCmcExportIncludeOrderNumbers(_sizerControlElectronicsGroup) == includeOrderNumbers)
            {
                return;
            }

            var writer = graph.ToPersistenceAccessor();
            var persistence = new ControlElectronicsGroupPersistence(writer);
            persistence.SetCmcExportIncludeOrderNumbers(_sizerControlElectronicsGroup, includeOrderNumbers);
        }

        public bool GetCmcExportIncludeOrderNumbersInTransaction()
        {
            // Reads through the constructor's read-only persistence; no graph is passed in.
            return _controlElectronicsGroupPersistence.GetCmcExportIncludeOrderNumbers(_sizerControlElectronicsGroup);
        }
    }
}
