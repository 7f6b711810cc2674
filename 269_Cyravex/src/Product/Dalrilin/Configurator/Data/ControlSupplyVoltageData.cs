// The control supply voltage ranges of one Dalrilin main article, read from its properties (missing from the first commit).
using System;
using System.Globalization;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Data
{
    /// <summary>
    /// AC (at 50 Hz) and DC range of the article's control supply voltage, read with the main-module keys that
    /// HideByVoltage uses (an exact value counts as a range of one value). Two articles with the same ranges are
    /// equal, so each range is offered once; the text is the value's id and display text.
    /// </summary>
    internal sealed class ControlSupplyVoltageData : IEquatable<ControlSupplyVoltageData>
    {
        private const string VoltageAcKey = "PMD_ABX887_001_000";
        private const string VoltageAcMinKey = "PMD_AAH974_001_000";
        private const string VoltageAcMaxKey = "PMD_AAH731_001_000";
        private const string VoltageDcKey = "PMD_AAE901_001_000";
        private const string VoltageDcMinKey = "PMD_AAG711_001_000";
        private const string VoltageDcMaxKey = "PMD_AAH319_001_000";

        public ControlSupplyVoltageData(IProductData data, string mlfb)
        {
            (MinAc, MaxAc) = ReadRange(data, mlfb, VoltageAcKey, VoltageAcMinKey, VoltageAcMaxKey);
            (MinDc, MaxDc) = ReadRange(data, mlfb, VoltageDcKey, VoltageDcMinKey, VoltageDcMaxKey);
        }

        public bool HasAc => MaxAc > 0;

        public bool HasDc => MaxDc > 0;

        public bool IsValid => HasAc || HasDc;

        public double MaxAc { get; }

        public double MaxDc { get; }

        public double MinAc { get; }

        public double MinDc { get; }

        public bool Equals(ControlSupplyVoltageData other) =>
            other != null && MinAc == other.MinAc && MaxAc == other.MaxAc && MinDc == other.MinDc && MaxDc == other.MaxDc;

        public override bool Equals(object obj) => Equals(obj as ControlSupplyVoltageData);

        public override int GetHashCode() => HashCode.Combine(MinAc, MaxAc, MinDc, MaxDc);

        /// <summary>
        /// For example "AC 200 ... 240 V / DC 200 ... 240 V", "AC 230 V" or "DC 24 V".
        /// </summary>
        public override string ToString()
        {
            var ac = HasAc ? "AC " + FormatRange(MinAc, MaxAc) : null;
            var dc = HasDc ? "DC " + FormatRange(MinDc, MaxDc) : null;
            return ac != null && dc != null ? ac + " / " + dc : ac ?? dc ?? string.Empty;
        }

        private static string FormatRange(double min, double max) =>
            min == max
                ? string.Format(CultureInfo.InvariantCulture, "{0} V", max)
                : string.Format(CultureInfo.InvariantCulture, "{0} ... {1} V", min, max);

        private static (double Min, double Max) ReadRange(IProductData data, string mlfb, string exactKey, string minKey, string maxKey)
        {
            var exact = ReadVolt(data, mlfb, exactKey);
            if (exact.HasValue)
            {
                return (exact.Value, exact.Value);
            }

            var min = ReadVolt(data, mlfb, minKey);
            var max = ReadVolt(data, mlfb, maxKey);
            return min.HasValue && max.HasValue ? (min.Value, max.Value) : (0, 0);
        }

        private static double? ReadVolt(IProductData data, string mlfb, string key)
        {
            if (!data.HasProperty(mlfb, key))
            {
                return null;
            }

            var value = data.GetProperty(mlfb, key);
            if (value == null || value.IsNull)
            {
                return null;
            }

            return value.Unit.IsNumberUnit() && value.Unit.DefaultUnit == Unit.Volt.DefaultUnit
                ? value.AsUnit(Unit.Volt).AsDouble()
                : value.AsDouble();
        }
    }
}
