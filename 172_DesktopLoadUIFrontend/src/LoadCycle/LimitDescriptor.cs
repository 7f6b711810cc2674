/*
 * Holds a value range together with the unit its bounds are given in, plus shared presets for the
 * load-cycle inputs. LimitProvider compares values against these bounds and converts them into the
 * display unit for its messages.
 */
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.Frontend.LoadCycle
{
    public class LimitDescriptor
    {
        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        public UnitId DefaultUnitId { get; set; }

        public LimitDescriptor(double minValue, double maxValue, UnitId defaultUnitId)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            DefaultUnitId = defaultUnitId;
        }

        /// <summary>
        /// Each preset is one shared instance with public setters, so changing a bound on it
        /// affects every place that uses that preset.
        /// </summary>
        public static readonly LimitDescriptor DurationLimit = new LimitDescriptor(0.00001, 99999.9, UnitId.UNITID_SECONDS);

        public static readonly LimitDescriptor RotationalSpeedLimit =
            new LimitDescriptor(-59999.99, 59999.99, UnitId.UNITID_RPM);

        public static readonly LimitDescriptor TorqueLimit = new LimitDescriptor(-999999.9, 999999.9, UnitId.UNITID_NEWTONMETERS);

        public static readonly LimitDescriptor InertiaLimit = new LimitDescriptor(0, 999999.9, UnitId.UNITID_KGM2);

        public static readonly LimitDescriptor AccelerationLimit = new LimitDescriptor(0, 999.99900, UnitId.UNITID_TIMES_G);

        public static readonly LimitDescriptor SectionLimit = new LimitDescriptor(0, int.MaxValue, UnitId.UNITID_NONE);
    }
}
