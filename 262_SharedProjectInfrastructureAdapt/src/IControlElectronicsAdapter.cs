/*
 * Declares the operations for reading and changing control electronics groups, control units and
 * their 24V parts, and for tying axes and property containers to a motion controller described by
 * MotionControlInfo. Lookups take string ids or a device, and both create methods return a string.
 * Several changes come in two forms: an InRule or InTransaction method that takes a
 * caller-supplied IGraph, and a counterpart that takes none.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Project.Infrastructure.Adapter.Interfaces
{
    public interface IControlElectronicsAdapter
    {
        IEnumerable<IControlElectronicsGroup> GetControlElectronicsGroups();
        string CreateControlElectronics(string groupId);
        IControlUnitAdapter GetControlUnit(string id);
        /// <summary>
        /// Finds a control unit from a device object rather than an id; the device arrives as
        /// IReadOnlyDevice, so this lookup gets no write members on it.
        /// </summary>
        IControlUnitAdapter GetControlUnitByDevice(IReadOnlyDevice device);

        /// <summary>
        /// Chooses a ControlUnitData by ControlUnitGeneration alone, with no motion controller id,
        /// unlike GetDefaultControlUnitData.
        /// </summary>
        ControlUnitData GetDefaultControlUnitDataByGeneration(ControlUnitGeneration generation);

        IEnumerable<ControlUnitData> GetAvailableControlUnits();
        IEnumerable<ControlUnitData> GetAvailableControlUnits(string cpuId);

        /// <summary>
        /// Control units can be listed in three ways: all of them, only those under one parentId,
        /// or all in tree order; only the last names an ordering.
        /// </summary>
        IEnumerable<IControlUnitAdapter> GetControlUnits();
        IEnumerable<IControlUnitAdapter> GetControlUnits(string parentId);
        IEnumerable<IControlUnitAdapter> GetControlUnitsInTreeOrder();

        ControlUnitData GetDefaultControlUnitData(string motionControlId);

        /// <summary>
        /// Differs from GetDefaultControlUnitData only by the extra int addOrder argument.
        /// </summary>
        ControlUnitData GetControlUnitDataOrDefault(string motionControlId, int addOrder);
        string CreateControlUnit(string controlElectronicsId);
        IControlElectronicsGroup GetControlElectronics(string id);
        CentralProcessingUnitData GetCentralProcessingUnitData(string motionControlId);
        string GetCpuOrderNumber(string motionControlId);
        string GetCncSoftware(string motionControlId);
        string GetControllerOrderNumber(string motionControlId);
        int GetControlUnitCountFromType(string parentId, ControlUnitType controlUnitType);
        /// <summary>
        /// Each of these four limits returns int?, so a caller must handle null as well as a
        /// number; the contract does not say what null means.
        /// </summary>
        int? GetMaxNxModules(string cpuId);
        int? GetMaxNx15Modules(string cpuId);
        int? GetMaxNx10Modules(string cpuId);
        int? GetMaxCU3x0(string cpuId);
        /// <summary>
        /// Two routes to the same result type: one starts from a device id, the other from a
        /// control unit id.
        /// </summary>
        IControlElectronics24V GetControlElectronics24V(string deviceId);
        IControlElectronics24V GetCe24VByControlUnit(string controlUnitId);

        /// <summary>
        /// AssignCpuWithConfig and AssignCpu take the same arguments except the trailing
        /// IConfiguration, which only the first accepts.
        /// </summary>
        void AssignCpuWithConfig(string controlElectronicsId, MotionControlInfo motionControl, IEnumerable<string> axisIds, IConfiguration config);
        void AssignCpu(string controlElectronicsId, MotionControlInfo motionControl, IEnumerable<string> axisIds);
        void AssignPropertyContainer(string controlUnitId, MotionControlInfo motionControl, IEnumerable<PropertyContainer> properties);
        /// <summary>
        /// Joins the arguments of AssignPropertyContainer with the updatedArticles and cuData of
        /// UpdateArticles, so a single call carries both the containers and the article updates.
        /// </summary>
        void AssignPropertyContainerWithUpdateArticles(
            string controlUnitId,
            IEnumerable<UpdatedDeviceArticles> updatedArticles,
            ControlUnitData cuData,
            MotionControlInfo motionControl,
            IEnumerable<PropertyContainer> properties);
        void UpdateArticles(
            string controlUnitId,
            IEnumerable<UpdatedDeviceArticles> updatedArticles,
            ControlUnitData cuData,
            MotionControlInfo motionControl);
        /// <summary>
        /// Takes the same arguments as UpdateArticles after a leading IGraph, so the update runs on
        /// a graph the caller already holds.
        /// </summary>
        void UpdateControlUnitArticlesInTransaction(
            IGraph graph,
            string controlUnitId,
            IEnumerable<UpdatedDeviceArticles> updatedArticles,
            ControlUnitData cuData,
            MotionControlInfo motionControl);
        /// <summary>
        /// Takes both a source and a target control unit id, the itemIds involved and the allowed
        /// axis types, along with the article updates.
        /// </summary>
        void ReassignPropertyContainerWithUpdateArticles(
            string sourceCuId,
            string targetCuId,
            IEnumerable<UpdatedDeviceArticles> updatedArticles,
            ControlUnitData cuData,
            MotionControlInfo motionControl,
            IEnumerable<string> itemIds,
            IEnumerable<AxisType> supportedAxisTypes);
        /// <summary>
        /// Names the items by id rather than by PropertyContainer objects, unlike the assign
        /// counterpart.
        /// </summary>
        void UnAssignPropertyContainerWithUpdateArticles(
            string controlUnitId,
            IEnumerable<UpdatedDeviceArticles> updatedArticles,
            ControlUnitData cuData,
            MotionControlInfo motionControl,
            IEnumerable<string> itemIds);
        /// <summary>
        /// Same arguments as AssignPropertyContainer after a leading IGraph.
        /// </summary>
        void AssignPropertyContainerInRule(IGraph graph, string controlUnitId, MotionControlInfo motionControl, IEnumerable<PropertyContainer> properties);
        /// <summary>
        /// Supported axis types can be asked for per axis, per control unit or per motion
        /// controller; all three return IEnumerable&lt;AxisType&gt;.
        /// </summary>
        IEnumerable<AxisType> GetSupportedAxisTypes(string axisId, MotionControlInfo motionControl);
        IEnumerable<AxisType> GetSupportedAxisTypesForCU(string cuId, MotionControlInfo motionControl);
        IEnumerable<AxisType> GetSupportedAxisTypesForMotionControl(MotionControlInfo motionControl);

        /// <summary>
        /// Adding needs the target motion controller, while removing needs only the axis id.
        /// </summary>
        void AddAxisToMotionControl(string axisId, MotionControlInfo motionControl);
        void RemoveAxisFromMotionControl(string axisId);
        void RemoveAxisFromMotionControlNetworkInTransaction(IGraph graph, string axisId);
        /// <summary>
        /// Assigning takes a motion controller and unassigning does not; both act on a graph the
        /// caller supplies.
        /// </summary>
        void AssignCpuToMotionControlInRule(IGraph graph, string controlElectronicsId, MotionControlInfo motionControl);
        void UnassignCpuFromMotionControlInRule(IGraph graph, string controlElectronicsId);

        /// <summary>
        /// Unlike AssignCpu, this takes the cpuId explicitly, and the IConfiguration is a required
        /// argument here.
        /// </summary>
        void UnassignCpu(string cpuId, string controlElectronicsId, IConfiguration config);
        void UnassignPropertyContainer(string controlUnitId, IEnumerable<string> itemIds);


        /// <summary>
        /// IGraph form of UnassignPropertyContainer, with the same controlUnitId and itemIds.
        /// </summary>
        void UnassignPropertyContainerInRule(IGraph graph, string controlUnitId, IEnumerable<string> itemIds);
    }
}
