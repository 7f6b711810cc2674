/*
 * Creates configuration input builders for a control unit, either for its existing configuration
 * or for a start configuration on a given CPU. Both paths check the unit id, the unit and the
 * culture, and get order numbers through the control unit config factory. They then collect a
 * context dictionary from the unit's parent control electronics, its first line module and its
 * axes. Everything is wrapped in a ConfigInputBuilder with the control unit behaviour.
 */
using Shared.CE.DomainServices;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using System.Globalization;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Factories
{
    public class ControlUnitConfigInputBuilderFactory : IControlUnitConfigInputBuilderFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IDBAdapterForControlElectronics _dbAdapterForControlElectronics;
        private readonly IControlUnitConfigFactory _controlUnitConfigFactory;

        public ControlUnitConfigInputBuilderFactory(IReadOnlyProject project, IDBAdapterForControlElectronics dbAdapterForControlElectronics, IControlUnitConfigFactory controlUnitConfigFactory)
        {
            _project = project;
            _dbAdapterForControlElectronics = dbAdapterForControlElectronics;
            _controlUnitConfigFactory = controlUnitConfigFactory;
        }

        /// <summary>
        /// Uses the order numbers the unit already has, including the NX-module fallback of
        /// GetOrderNumbers, and keys the behaviour by the unit's selected control unit id.
        /// </summary>
        public IConfigInputBuilder GetControlUnitInputBuilder(string controlUnitId, IConfigInputFromController input, CultureInfo cultureInfo)
        {
            Precondition.IsNotEmpty(controlUnitId, nameof(controlUnitId));
            var controlUnit = _project.ControlElectronics.GetControlUnit(controlUnitId);
            Precondition.IsNotNull(controlUnit, nameof(controlUnit));
            Precondition.IsNotNull(cultureInfo, nameof(cultureInfo));
            var orderNumbers = _controlUnitConfigFactory.GetOrderNumbers(controlUnitId);
            var controlUnitConfigContext = CollectConfigContextValuesForControlUnit(controlUnit);

            return new ConfigInputBuilder(new ControlUnitConfigInputBuilderBehaviour(
                controlUnit.GetSelectedControlUnitId(),
                _dbAdapterForControlElectronics,
                orderNumbers,
                input,
                controlUnitConfigContext,
                cultureInfo));
        }

        public IConfigInputBuilder GetControlUnitInputBuilder4StartConfig(string controlUnitId, IConfigInputFromController input, string cpuId, IDictionary<string, object> configConsequences, CultureInfo cultureInfo)
        {
            Precondition.IsNotEmpty(controlUnitId, nameof(controlUnitId));

            var controlUnit = _project.ControlElectronics.GetControlUnit(controlUnitId);
            Precondition.IsNotNull(controlUnit, nameof(controlUnit));
            Precondition.IsNotNull(cultureInfo, nameof(cultureInfo));

            // cpuOrderNumber comes from the CPU assigned to the unit's parent, while the default
            // data and controller number below come from the cpuId argument.
            var cpuOrderNumber = _project.ControlElectronics.GetControlElectronics(controlUnit.ParentId).GetAssignedCPUOrderNumber();
            var cuData = _project.ControlElectronics.GetDefaultControlUnitData(cpuId);

            var controllerOrderNumber = _project.ControlElectronics.GetControllerOrderNumber(cpuId);
            // For an Abstract default unit the controller order number is ignored, and a blank
            // controller number also falls back to the default unit's order number. For example,
            // controller number "X" gives "X" for a non-Abstract default, but cuData.OrderNumber
            // for an Abstract one.
            var noControllerOrderNumber = cuData.ControlUnitType == ControlUnitType.Abstract;
            var primaryOrderNumber = controllerOrderNumber;
            if (string.IsNullOrWhiteSpace(primaryOrderNumber) || noControllerOrderNumber)
            {
                primaryOrderNumber = cuData.OrderNumber;
            }
            // CreateOrderNumbers still prefers an existing primary and then the parent's CPU order
            // number over this value. It returns null when all are blank, and that null is passed
            // to the behaviour unchanged.
            var orderNumbers = _controlUnitConfigFactory.CreateOrderNumbers(controlUnitId, cpuOrderNumber, primaryOrderNumber);
            var controlUnitConfigContext = CollectConfigContextValuesForControlUnit(controlUnit, cuData, configConsequences);

            // The behaviour is keyed by the CPU's default control unit id, not by the unit's
            // selected id.
            return new ConfigInputBuilder(new ControlUnitConfigInputBuilderBehaviour(
                cuData.ControlUnitId,
                _dbAdapterForControlElectronics,
                orderNumbers,
                input,
                controlUnitConfigContext,
                cultureInfo));
        }

        /// <summary>
        /// Gathers the parent's CPU order number, its CPU id and that CPU's CNC software, the line
        /// module flagged as first on the unit, and all axis containers. It returns the dictionary
        /// of the resulting context. A given cuData overrides the selected id for the lookups, and
        /// without configConsequences no license keys are added.
        /// </summary>
        private Dictionary<string, object> CollectConfigContextValuesForControlUnit(IControlUnitAdapter controlUnit, ControlUnitData? cuData = null, IDictionary<string, object>? configConsequences = null)
        {
            Precondition.IsNotNull(controlUnit, nameof(controlUnit));
            var controlElectronics = _project.ControlElectronics.GetControlElectronics(controlUnit.ParentId);
            var cpuOrderNumber = controlElectronics.GetAssignedCPUOrderNumber();
            var cpuId = controlElectronics.GetAssignedCPUId();
            var cncSoftwareOfController = _project.ControlElectronics.GetCncSoftware(cpuId);
            // Without a flagged line module this is null, and the context gets no line module
            // type.
            var firstLineModule = controlUnit.GetLineModulePropertyContainers().FirstOrDefault(x => x.IsFirstLineModuleOnCu);
            var axisPropertyContainers = controlUnit.GetAxisPropertyContainers();
            var configContext = _controlUnitConfigFactory.GetConfigContextParameters(cuData?.ControlUnitId ?? controlUnit.GetSelectedControlUnitId(), cpuOrderNumber, cncSoftwareOfController, configConsequences, firstLineModule, axisPropertyContainers);
            return configContext.ContextDictionary;
        }
    }
}
