/*
 * Gives an axis a default motor cable length, but only when the axis runs on an extra-low-voltage
 * supply system. Any other axis gets null, meaning there is no default.
 */
using Desktop.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.PlugIn.Types.ExtraLowVoltage
{
    public class PowerCableDefaultInfoProvider : IPowerCableDefaultInfoProvider
    {
        public IReadOnlyAxis Axis { get; }

        public PowerCableDefaultInfoProvider(IReadOnlyAxis axis)
        {
            ArgumentNullException.ThrowIfNull(axis);
            Axis = axis;
        }

        public SZDouble? GetAssumedMotorCableLength()
        {
            if (Axis.IsAxis4ExtraLowVoltageSupplySystem())
            {
                // The motor's own assumed length is used first. If the axis has no motor, or the
                // motor returns null, the length falls back to 3.
                return Axis.GetMotor()?.GetAssumedMotorCableLength() ?? new SZDouble(3);
            }

            return null;
        }
    }
}
