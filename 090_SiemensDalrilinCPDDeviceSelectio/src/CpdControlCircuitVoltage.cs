/*
 * Turns a ControlCircuitVoltage value into a numeric lower/upper voltage pair and a DC flag. Fixed
 * voltages get equal bounds, so DC24 gives 24–24, and ranged ones span both ends, so AC220_240
 * gives 220–240. A value not listed in the switch leaves Lower and Upper at 0 and IsDC false.
 */
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class CpdControlCircuitVoltage
    {
        public double Lower { get; private set; }

        public double Upper { get; private set; }

        public bool IsDC { get; private set; }

        public CpdControlCircuitVoltage(ControlCircuitVoltage ccVoltage)
        {
            switch (ccVoltage)
            {
                case ControlCircuitVoltage.AC110: Lower = 110; Upper = 110; IsDC = false; break;
                case ControlCircuitVoltage.AC220_240: Lower = 220; Upper = 240; IsDC = false; break;
                case ControlCircuitVoltage.ACDC340_420: Lower = 340; Upper = 420; IsDC = false; break;
                case ControlCircuitVoltage.DC24:  Lower = 24;  Upper = 24;  IsDC = true;  break;
                case ControlCircuitVoltage.DC48:  Lower = 48;  Upper = 48;  IsDC = true;  break;
            }
        }
    }
}
