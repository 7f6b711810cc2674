using System.Threading;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Interfaces;
using Siemens.Sizer.Significance;

namespace Shared.Axis.DomainServices.Interfaces;

/// <summary>
/// Motor data of an axis for the motor/converter combination checks.
/// </summary>
public interface IMotorDataProviderForAxis : ICloneable<IMotorDataProviderForAxis>
{
    (int? seriesId, SZDouble? ratedPower, SZDouble? shaftHeight) GetMotorDataForSeriesCombination(CancellationToken cancelToken);

    IOrderNumberWithShortOptions GetMotorOrderNumberWithShortOptions();
}
