using Siemens.Sizer.Significance;

namespace Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;

/// <summary>
/// The power cable stored at an axis: whether it is dimensioned and its total length.
/// </summary>
public interface ISelectedPowerCableInfoProvider
{
    bool GetIsPowerConnectionDimensioned();

    SZDouble? GetPowerCableLength();
}
