/*
 * Builds the order-number set and the configuration-context dictionary the configuration engine
 * receives for a control unit. Order numbers are read from the project's control unit, with a
 * database fallback for NX modules in GetOrderNumbers and a fixed priority in CreateOrderNumbers.
 * The context is filled from database lookups keyed by control unit id, CPU order number and CNC
 * software. It is then extended by axis control modes and the line module construction type, and
 * the second overload adds safety license consequences.
 */
using Shared.CE.DomainServices;
using Desktop.Common.Infrastructure.Commons.ConfigContextMapper;
using Shared.CE.DomainModel;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.CE.DomainServices.UpdateArticles;

namespace Shared.CE.Infrastructure.Factories
{
    public class ControlUnitConfigFactory : IControlUnitConfigFactory
    {
        private readonly IDBAdapterForControlElectronics _dbAdapter;
        private readonly IExtendedAxisPropertyContainerFactory _extendedAxisPropertyContainerFactory;
        private readonly IReadOnlyProject _project;

        public ControlUnitConfigFactory(IDBAdapterForControlElectronics dbAdapter, IExtendedAxisPropertyContainerFactory extendedAxisPropertyContainerFactory, IReadOnlyProject project)
        {
            _dbAdapter = dbAdapter;
            _extendedAxisPropertyContainerFactory = extendedAxisPropertyContainerFactory;
            _project = project;
        }

        /// <summary>
        /// Returns the numbers the control unit stores for configuration. When their primary is
        /// empty and the database marks the selected unit type as an NX module with a
        /// configuration, the primary becomes the controller order number of the CPU assigned to
        /// the unit's parent. The secondary numbers are kept, and the database order number goes
        /// third. Otherwise the stored numbers come back unchanged, including an empty primary.
        /// </summary>
        public IOrderNumbers GetOrderNumbers(string controlUnitId)
        {
            if (string.IsNullOrEmpty(controlUnitId))
            {
                throw new ArgumentNullException(nameof(controlUnitId));
            }

            // The cast yields null when the unit is not found or is not an
            // IReadonlyControlUnitAdapter, and the null check below turns that into an
            // ArgumentNullException.
            var controlUnit = _project.ControlElectronics.GetControlUnit(controlUnitId) as IReadonlyControlUnitAdapter;
            if (_project.ControlElectronics is null)
            {
                throw new ArgumentNullException("ControlElectronics");
            }

            if (controlUnit is null)
            {
                throw new ArgumentNullException(nameof(controlUnit));
            }

            var configNumbers = controlUnit.GetOrderNumbersForConfiguration();

            if (string.IsNullOrEmpty(configNumbers.PrimaryOrderNumber))
            {
                // The lookup uses the selected control unit id, not the project item id passed in;
                // a null result skips the fallback.
                var cuData = _dbAdapter.GetControlUnitDataById(controlUnit.GetSelectedControlUnitId());
                if (cuData is { HasConfig: true } && cuData.ControlUnitType.IsNxModule())
                {
                    // A parent that is not found passes a null CPU id on to
                    // GetControllerOrderNumber.
                    var controlElectronicsOrderNumber = _project.ControlElectronics.GetControllerOrderNumber(_project.ControlElectronics.GetControlElectronics(controlUnit.ParentId)?.GetAssignedCPUId());
                    configNumbers = new OrderNumbers(controlElectronicsOrderNumber, configNumbers.SecondaryOrderNumbers, cuData.OrderNumber);
                }
            }

            return configNumbers;
        }

        /// <summary>
        /// Chooses the primary by priority: the unit's existing primary, then cpuOrderNumber, then
        /// newOrderNumber, and returns null when all three are blank. For example, an empty
        /// existing primary, cpuOrderNumber "A" and newOrderNumber "B" give primary "A" with "B" as
        /// the third value. Secondary numbers come from the existing set, or are null when the unit
        /// is not found.
        /// </summary>
        public IOrderNumbers? CreateOrderNumbers(string controlUnitId, string cpuOrderNumber, string newOrderNumber)
        {
            var oldConfigNumbers = (_project.ControlElectronics.GetControlUnit(controlUnitId) as IReadonlyControlUnitAdapter)?.GetOrderNumbersForConfiguration();
            var secondaryOrderNumbers = oldConfigNumbers?.SecondaryOrderNumbers;
            var orderNumber = newOrderNumber;
            if (!string.IsNullOrWhiteSpace(oldConfigNumbers?.PrimaryOrderNumber))
            {
                orderNumber = oldConfigNumbers.PrimaryOrderNumber;
            }
            else if (!string.IsNullOrWhiteSpace(cpuOrderNumber))
            {
                orderNumber = cpuOrderNumber;
            }

            if (string.IsNullOrWhiteSpace(orderNumber))
            {
                return null;
            }

            return new OrderNumbers(orderNumber, secondaryOrderNumbers, newOrderNumber);
        }

        /// <summary>
        /// Looks up the control unit's series, then the CPU data for cpuOrderNumber and
        /// cncSoftware, then the data depending on both the controller series and the unit. Each
        /// missing step yields series 0 or null interfaces instead of failing. A null controlUnitId
        /// becomes 0 for every lookup, so a null id with an unknown CPU queries the CPU-dependent
        /// data with series 0 and unit 0.
        /// </summary>
        public IConfigContext GetConfigContextParameters(int? controlUnitId, string cpuOrderNumber, string? cncSoftware, LineModulePropertyContainer? lineModulePropertyContainer, IEnumerable<AxisPropertyContainer>? axisPropertyContainer)
        {
            controlUnitId ??= 0;
            var cuData = _dbAdapter?.GetControlUnitDataById(controlUnitId.Value);
            var seriesId = cuData?.SeriesId ?? 0;

            var cpuData = _dbAdapter?.GetCentralProcessingUnitData(cpuOrderNumber, cncSoftware);
            var seriesIdOfController = cpuData?.SeriesId ?? 0;

            var cpuDependantData = _dbAdapter?.GetControlUnitCpuDependantData(seriesIdOfController, controlUnitId.Value);
            var supportedTechnologies = cpuDependantData?.FieldbusInterfaces;

            var fieldbusInterfaces = new GeneralInputsConfigContexts().FieldbusInterfaces(supportedTechnologies);

            // Series id and fieldbus interfaces are set on every call; the steps below only add
            // keys.
            var configContext = new Dictionary<string, object?>
                                    {
                                        { ConfigContextList.SeriesID, seriesId },
                                        { ConfigContextList.SupportedFieldbusInterfaces, fieldbusInterfaces }
                                    };

            IEnumerable<ExtendedAxisPropertyContainer>? extendedAxisPropertyContainers = null;
            if (_extendedAxisPropertyContainerFactory != null)
            {
                // Select is lazy, so Create runs for each axis only when the array below is built.
                // A null axis list leaves this null and skips the axis step.
                extendedAxisPropertyContainers = axisPropertyContainer?.Select(_extendedAxisPropertyContainerFactory.Create);
            }

            if (extendedAxisPropertyContainers != null)
            {
                // ToArray fixes the control modes in axis order; a null extended container
                // contributes a null mode.
                var configInputUpdateExtension =
                    new ConfigInput4AxisAssignment(_dbAdapter, controlUnitId.Value, extendedAxisPropertyContainers.Select(x => x?.ControlMode).ToArray());
                configInputUpdateExtension.UpdateContextWithUserInput(configContext);
            }

            if (lineModulePropertyContainer != null)
            {
                // Construction types map Booksize to 0, Chassis to 1 and Chassis_2 to 2; any other type
                // stores a null value under the key.
                configContext.Add(ConfigContextList.LineModuleType, GetConfigContextValue(lineModulePropertyContainer.TypeOfConstruction));
            }

            return new ConfigContext(configContext);
        }

        private static int? GetConfigContextValue(TypeOfConstruction construction)
        {
            return construction switch
            {
                TypeOfConstruction.Booksize => 0,
                TypeOfConstruction.Chassis => 1,
                TypeOfConstruction.Chassis_2 => 2,
                _ => null,
            };
        }

        /// <summary>
        /// Builds the base context, then copies only the extended and advanced safety license
        /// consequences under their context keys. All other consequences are ignored, and a null or
        /// empty set returns the base context without additions.
        /// </summary>
        public IConfigContext GetConfigContextParameters(int? controlUnitId, string cpuOrderNumber, string? cncSoftware, IDictionary<string, object>? configConsequences, LineModulePropertyContainer? lineModulePropertyContainer,
            IEnumerable<AxisPropertyContainer>? axisPropertyContainer)
        {
            var context = GetConfigContextParameters(controlUnitId, cpuOrderNumber, cncSoftware, lineModulePropertyContainer, axisPropertyContainer).ContextDictionary;

            if (configConsequences is null || !configConsequences.Any())
            {
                return new ConfigContext(context);
            }

            foreach (var consequence in configConsequences)
            {
                if (consequence.Key == ConfigurationConsequenceList.ExtendedSafetyLicenses)
                {
                    context.Add(ConfigContextList.RequiredExtendedSafetyLicenses, consequence.Value);
                }

                if (consequence.Key == ConfigurationConsequenceList.AdvancedSafetyLicenses)
                {
                    context.Add(ConfigContextList.RequiredAdvancedSafetyLicenses, consequence.Value);
                }
            }

            return new ConfigContext(context);
        }
    }
}
