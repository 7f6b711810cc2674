// Power-cable defaults of an axis (missing from the tree): what 180's extra-low-voltage providers implement and 107's power-connection dialog reads.
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Cable.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Creates the power-cable default information of one axis.
/// </summary>
public interface IPowerCableDefaultInfoProviderFactory
{
    IPowerCableDefaultInfoProvider Create(IReadOnlyAxis axis);
}

/// <summary>
/// The power-cable default information of one axis: the motor cable length that is assumed before a cable is chosen.
/// </summary>
public interface IPowerCableDefaultInfoProvider
{
    SZDouble? GetAssumedMotorCableLength();
}
