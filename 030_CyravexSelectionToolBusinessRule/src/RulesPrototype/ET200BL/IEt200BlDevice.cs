using System.Data;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL;

/// <summary>
/// Combines interface-module access with racks and plugged modules. CalculateDataTable returns a
/// System.Data table, so its columns are read by name, for example
/// hasDataForPowerConsumptionCalculation.
/// </summary>
internal interface IEt200BlDevice : IDeviceWithInterfaceModule, IBusinessObject, IWithPluggedModulesDevice
{
    /// <summary>
    ///     Calculates a data-table for ET200BL devices with all needed data for the supply power consumption, used for the
    ///     validation of the max bus-power and the reduction of the applicable slots.
    /// </summary>
    /// <returns>
    ///     The calculated data-table with the units per row / module given and the level of data available per module in
    ///     the column named: hasDataForPowerConsumptionCalculation.
    /// </returns>
    DataTable CalculateDataTable();
}
