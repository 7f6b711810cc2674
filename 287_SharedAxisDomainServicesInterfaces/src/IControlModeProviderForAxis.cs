using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainServices.Interfaces;

/// <summary>
/// Gives the control modes a product (motor, converter, control unit) of an axis supports.
/// </summary>
public interface IControlModeProviderForAxis : ICloneable<IControlModeProviderForAxis>
{
    IEnumerable<ControlMode> GetSupportedControlModes();
}
