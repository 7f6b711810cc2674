using System.Threading;
using Shared.Common.DomainModel;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Axis.DomainServices.Interfaces;

/// <summary>
/// Converter data of an axis for the motor/converter combination checks and the DC-link voltage.
/// </summary>
public interface IConverterDataForAxis : ICloneable<IConverterDataForAxis>
{
    ConverterDataForSeriesCombination GetConverterDataForSeriesCombination();

    double GetDcLinkVoltage(double? permanentlyDivergentSupplyVoltage, double? lineVoltageWithSTF);

    IOrderNumbersForOptionCombinationValidation GetOrderNumbersForOptionCombinationValidation(CancellationToken cancellationToken);
}
