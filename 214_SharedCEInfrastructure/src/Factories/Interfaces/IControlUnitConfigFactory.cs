/*
 * Declares a factory contract for a control unit's order numbers and configuration context. The
 * order-number methods take a string control unit id. The context methods take a nullable int id,
 * the CPU order number, CNC software and line module and axis property containers.
 */
using Shared.CE.DomainModel;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.CE.Infrastructure.Factories.Interfaces;

public interface IControlUnitConfigFactory
{
    IOrderNumbers GetOrderNumbers(string controlUnitId);

    IOrderNumbers CreateOrderNumbers(string controlUnitId, string cpuOrderNumber, string newOrderNumber);

    IConfigContext GetConfigContextParameters(
        int? controlUnitId,
        string cpuOrderNumber,
        string cncSoftware,
        LineModulePropertyContainer lineModulePropertyContainer,
        IEnumerable<AxisPropertyContainer> axisPropertyContainer);

    /// <summary>
    /// Same as the overload above, plus a string-keyed dictionary of config consequences.
    /// </summary>
    IConfigContext GetConfigContextParameters(
        int? controlUnitId,
        string cpuOrderNumber,
        string cncSoftware,
        IDictionary<string, object> configConsequences,
        LineModulePropertyContainer lineModulePropertyContainer,
        IEnumerable<AxisPropertyContainer> axisPropertyContainer);
}
