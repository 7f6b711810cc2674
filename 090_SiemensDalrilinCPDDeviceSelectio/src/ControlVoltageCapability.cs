/*
 * Holds one device's control supply voltage type and its allowed voltage ranges for DC, 50 Hz AC
 * and 60 Hz AC, and answers whether a requested control voltage fits them. The SetVoltage methods
 * fill each range from either a single rated value or a min/max pair. FixVoltageType then derives
 * the type from which lower bounds are non-zero and overwrites a stored type that disagrees,
 * logging the mismatch. IsCapable reads both the type and the ranges, so the type should be
 * settled before it is asked. Two string forms render the state, one complete and one showing only
 * the ranges in use.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using System;
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class ControlVoltageCapability
    {
        #region Ctor

        public ControlVoltageCapability()
        {
            ControlSupplyVoltageType = ControlSupplyVoltageType.None;
            LowerVoltageDC = 0;
            UpperVoltageDC = 0;
            LowerVoltageAC50 = 0;
            UpperVoltageAC50 = 0;
            LowerVoltageAC50 = 0;
            UpperVoltageAC50 = 0;
        }

        #endregion Ctor
        
        public ControlSupplyVoltageType ControlSupplyVoltageType { get; set; }

        public double LowerVoltageDC { get; set; }

        public double UpperVoltageDC { get; set; }

        public double LowerVoltageAC50 { get; set; }

        public double UpperVoltageAC50 { get; set; }

        public double LowerVoltageAC60 { get; set; }

        public double UpperVoltageAC60 { get; set; }

        /// <summary>
        /// An upper bound of 0, the constructor default, means the channel is absent.
        /// </summary>
        public bool IsAC50Capable => UpperVoltageAC50 > 0;

        public bool IsAC60Capable => UpperVoltageAC60 > 0;

        /// <summary>
        /// The type is checked first and the voltage range second, so a wrong type fails before any
        /// range is looked at.
        /// </summary>
        public bool IsCapable(ControlSupplyVoltageType requestedControlVoltageType,
            double requestedControlVoltage, int requestedFrequency)
        {
            var isCapable = true;
            // A None on either side means nothing is specified, so the request passes without any
            // type or range check.
            if (requestedControlVoltageType == ControlSupplyVoltageType.None ||
                ControlSupplyVoltageType == ControlSupplyVoltageType.None)
                return isCapable;

            // An ACDC device accepts AC and DC requests, while any other device type must equal
            // the requested type exactly.
            isCapable = ControlSupplyVoltageType == ControlSupplyVoltageType.ACDC ||
                        ControlSupplyVoltageType == requestedControlVoltageType;
            if (!isCapable)
                return isCapable;

            // The voltage must lie in the inclusive range of the requested channel. For example, a
            // DC range of 20–30 accepts 24 and rejects 48. An AC request at a frequency other than
            // 50 or 60, or an ACDC request, skips the range check and stays true once the type
            // matched.
            if (requestedControlVoltageType == ControlSupplyVoltageType.DC)
                isCapable &= (LowerVoltageDC <= requestedControlVoltage &&
                              requestedControlVoltage <= UpperVoltageDC);
            else if (requestedControlVoltageType == ControlSupplyVoltageType.AC && requestedFrequency == 50)
                isCapable &= (LowerVoltageAC50 <= requestedControlVoltage &&
                              requestedControlVoltage <= UpperVoltageAC50);
            else if (requestedControlVoltageType == ControlSupplyVoltageType.AC && requestedFrequency == 60)
                isCapable &= (LowerVoltageAC60 <= requestedControlVoltage &&
                              requestedControlVoltage <= UpperVoltageAC60);

            return isCapable;
        }

        /// <summary>
        /// Only lower bounds are tested, and AC50 and AC60 both count as AC. So LowerVoltageDC 24
        /// with both AC lower bounds 0 gives DC, a non-zero DC and AC50 lower bound gives ACDC, and
        /// all zero gives None. mlfb only feeds the log text.
        /// </summary>
        public void FixVoltageType(string mlfb)
        {
            var fixType = ControlSupplyVoltageType.None;
            var acValues = LowerVoltageAC50 != 0 || LowerVoltageAC60 != 0;
            var dcValues = LowerVoltageDC != 0;
            if (acValues && dcValues)
                fixType = ControlSupplyVoltageType.ACDC;
            else if (acValues && !dcValues)
                fixType = ControlSupplyVoltageType.AC;
            else if (!acValues && dcValues)
                fixType = ControlSupplyVoltageType.DC;
            else if (!acValues && !dcValues)
                fixType = ControlSupplyVoltageType.None;

            if (ControlSupplyVoltageType != fixType)
            {
                mlfb = (mlfb != null) ? mlfb : "";
                CPDLogger.Debug($"Control supply voltage type in PMD '{ControlSupplyVoltageType}' dont matches the voltages ranges '{fixType}' for {mlfb}");
                ControlSupplyVoltageType = fixType;
            }
        }

        /// <summary>
        /// If min and max are both zero (within 1e-6), the single voltage becomes both bounds: (24,
        /// 0, 0) gives 24–24. Otherwise the pair is stored only if voltage is zero or lies inside
        /// it. (0, 20, 30) and (24, 20, 30) both give 20–30, but (110, 20, 30) leaves the earlier
        /// range unchanged.
        /// </summary>
        public void SetVoltageDC(double voltage, double voltageMin, double voltageMax)
        {
            if (voltageMin.IsZero() && voltageMax.IsZero())
            {
                LowerVoltageDC = voltage;
                UpperVoltageDC = voltage;
                return;
            }

            if (voltage.IsZero() || (voltageMin <= voltage && voltage <= voltageMax))
            {
                LowerVoltageDC = voltageMin;
                UpperVoltageDC = voltageMax;
            }
        }

        /// <summary>
        /// Same rule as SetVoltageDC, applied to the 50 Hz range.
        /// </summary>
        public void SetVoltageAC50(double voltage, double voltageMin, double voltageMax)
        {
            if (voltageMin.IsZero() && voltageMax.IsZero())
            {
                LowerVoltageAC50 = voltage;
                UpperVoltageAC50 = voltage;
                return;
            }

            if (voltage.IsZero() || (voltageMin <= voltage && voltage <= voltageMax))
            {
                LowerVoltageAC50 = voltageMin;
                UpperVoltageAC50 = voltageMax;
            }
        }

        /// <summary>
        /// Same rule as SetVoltageDC, applied to the 60 Hz range.
        /// </summary>
        public void SetVoltageAC60(double voltage, double voltageMin, double voltageMax)
        {
            if (voltageMin.IsZero() && voltageMax.IsZero())
            {
                LowerVoltageAC60 = voltage;
                UpperVoltageAC60 = voltage;
                return;
            }

            if (voltage.IsZero() || (voltageMin <= voltage && voltage <= voltageMax))
            {
                LowerVoltageAC60 = voltageMin;
                UpperVoltageAC60 = voltageMax;
            }
        }

        /// <summary>
        /// Always lists the type and all three ranges, zeros included, each followed by ", ", the
        /// last one too.
        /// </summary>
        public string ToLongString()
        {
            StringBuilder text = new StringBuilder("");
            text.Append("Type=" + this.ControlSupplyVoltageType.ToString() + ", ");
            text.Append("DC=" + this.LowerVoltageDC.ToString() + "-" + this.UpperVoltageDC.ToString() + ", ");
            text.Append("AC50=" + this.LowerVoltageAC50.ToString() + "-" + this.UpperVoltageAC50.ToString() + ", ");
            text.Append("AC60=" + this.LowerVoltageAC60.ToString() + "-" + this.UpperVoltageAC60.ToString() + ", ");
            return text.ToString();
        }

        /// <summary>
        /// Only channels with a positive lower bound appear, separated by a space. A range prints
        /// as "lower-upper" when lower &lt; upper, otherwise as the lower value alone. For example,
        /// DC 24–24 plus AC50 100–240 gives "DC=24 AC50=100-240".
        /// </summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder("");
            bool isFollowing = false;

            if (this.LowerVoltageDC > 0)
            {
                text.Append("DC=");
                if (this.LowerVoltageDC < this.UpperVoltageDC)
                    text.Append(this.LowerVoltageDC.ToString() + "-" + this.UpperVoltageDC.ToString());
                else
                    text.Append(this.LowerVoltageDC);
                isFollowing = true;
            }
            if (this.LowerVoltageAC50 > 0)
            {
                text.Append(((isFollowing == true) ? " " : "") + "AC50=");
                if (this.LowerVoltageAC50 < this.UpperVoltageAC50)
                    text.Append(this.LowerVoltageAC50.ToString() + "-" + this.UpperVoltageAC50.ToString());
                else
                    text.Append(this.LowerVoltageAC50.ToString() + " ");
                isFollowing = true;
            }
            if (this.LowerVoltageAC60 > 0)
            {
                text.Append(((isFollowing == true) ? " " : "") + "AC60=");
                if (this.LowerVoltageAC60 < this.UpperVoltageAC60)
                    text.Append(this.LowerVoltageAC60.ToString() + "-" + this.UpperVoltageAC60.ToString());
                else
                    text.Append(this.LowerVoltageAC60);
            }

            return text.ToString();
        }
    }
}
