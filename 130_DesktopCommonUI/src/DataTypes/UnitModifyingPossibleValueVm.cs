/*
 * Immutable possible value paired with a unit. It pads the stored number to the given digit count
 * in the same way as PossibleValue and looks up the unit's display text through the unit
 * globalization service. The number itself is shown as stored; no conversion happens in this
 * class.
 */
using System.Globalization;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.UI.DataTypes
{
    /// <summary>
    /// This class represnets a UI version of a PossibleValue class that can dynamically convert to another unit(with unit abbreviation and converted value based on unit)
    /// </summary>
    public sealed class UnitModifyingPossibleValueVm
    {
        private readonly IUnitGlobalization _unitGlobalization;
        public string TextId { get; }

        public double Value { get; }

        public byte Significance { get; }

        public UnitId Unit { get; }

        public UnitModifyingPossibleValueVm(IUnitGlobalization unitGlobalization, string textId, double value, byte significance, UnitId unit)
        {
            _unitGlobalization = unitGlobalization;
            TextId = textId;
            Value = value;
            Significance = significance;
            Unit = unit;
        }

        public string UnitText
        {
            get
            {
                // Looked up on every read; nothing is cached.
                return _unitGlobalization.GetUnitText(Unit);
            }
        }

        public string ValueText
        {
            get
            {
                var valueText = Value.ToString(CultureInfo.InvariantCulture);
                // Example: Value 3 with Significance 3 gives "3.00"; Value 100 gives "100"; Value
                // 12.345 already exceeds the count and stays unchanged.
                var zeros = Significance - valueText.Length;
                if (valueText.Contains("."))
                {
                    zeros = 1 + Significance - valueText.Length;
                    return zeros > 0 ? valueText + "".PadRight(zeros, '0') : valueText;
                }

                return zeros > 0 ? valueText + "." + "".PadRight(zeros, '0') : valueText;
            }
        }
    }
}
