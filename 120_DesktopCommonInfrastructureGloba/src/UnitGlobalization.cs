/*
 * Builds unit symbols from the names of the UnitId fields and converts values between a unit
 * group's technical unit and other units of that group. The symbol table is built once by
 * reflection and shared by all instances. Conversions read each group's default technical and UI
 * units from IUnitGroupInfo and leave the arithmetic to IUnitConverter. Values are taken as being
 * in the group's technical unit. The optimal-unit methods choose a display unit from a value's
 * magnitude, and the string results are rounded to the value's significant digits in the current
 * culture.
 */
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Common.Infrastructure.Globalization
{
    /// <summary>
    /// Unit texts (symbols) and conversions between the technical unit of a unit group and the units shown to the user.
    /// The symbol of a unit is read from its id, e.g. Length_mm gives "mm", Speed_m_per_s gives "m/s",
    /// Acceleration_rad_per_SqrSecond gives "rad/s²".
    /// </summary>
    public class UnitGlobalization : IUnitGlobalization
    {
        /// <summary>
        /// Spelled-out unit words and the symbols they become; a part with no entry here is printed
        /// just as it is written in the field name.
        /// </summary>
        private static readonly Dictionary<string, string> Words = new()
        {
            { "MicroMeter", "µm" }, { "MicroSecond", "µs" }, { "MicroFarad", "µF" }, { "MicroHenry", "µH" },
            { "MicroTesla", "µT" }, { "Percent", "%" }, { "Thousandth", "‰" }, { "Degrees", "°" }, { "Radiant", "rad" },
            { "AngularMinute", "'" }, { "AngularSecond", "\"" }, { "Revolution", "rev" }, { "Rotations", "rev" },
            { "Second", "s" }, { "Meter", "m" }, { "CentiMeter", "cm" }, { "DeciMeter", "dm" }, { "MiliMeter", "mm" },
            { "Inch", "in" }, { "Liter", "l" }, { "Ohm", "Ω" }, { "kOhm", "kΩ" }, { "mOhm", "mΩ" }, { "MOhm", "MΩ" },
        };

        /// <summary>
        /// Built when the type is initialized and shared by every instance; only ids listed here
        /// have a unit text.
        /// </summary>
        private static readonly Dictionary<UnitId, SUnitInfo> UnitInfos = BuildUnitInfos();

        private readonly IUnitConverter _unitConverter;
        private readonly IUnitGroupInfo _unitGroupInfo;

        public UnitGlobalization(IUnitConverter unitConverter, IUnitGroupInfo unitGroupInfo)
        {
            _unitConverter = unitConverter;
            _unitGroupInfo = unitGroupInfo;
        }

        /// <summary>
        /// Symbol of a unit id "Group_unit": the part after the group name, with "_per_" as '/', "Sqr"/"Cub" as
        /// the powers ²/³ of the unit they precede and 'x' between two units as '·'.
        /// </summary>
        private static string SymbolOf(string unitName)
        {
            // Trace for "rad_per_SqrSecond": it splits into "rad" and "SqrSecond", which become
            // "rad" and "s²", giving "rad/s²". An 'x' between a lowercase and an uppercase letter
            // joins two units, so "NmxSecond" gives "Nm·s".
            var parts = unitName.Split("_per_");
            var symbols = parts.Select(part => string.Join("·", Regex.Split(part, "(?<=[a-z])x(?=[A-Z])").Select(ToSymbol)));
            var text = string.Join("/", symbols);
            // Only the complete text "rev/min" is replaced; "rev/s" and other texts stay as built.
            return text == "rev/min" ? "rpm" : text;
        }

        private static string ToSymbol(string unit)
        {
            // Only one leading prefix is removed, and the power goes after the mapped word, so
            // "SqrMeter" gives "m²" and "CubMiliMeter" gives "mm³".
            var power = unit.StartsWith("Sqr") ? "²" : unit.StartsWith("Cub") ? "³" : string.Empty;
            unit = power.Length > 0 ? unit[3..] : unit;
            return (Words.TryGetValue(unit, out var word) ? word : unit) + power;
        }

        private static Dictionary<UnitId, SUnitInfo> BuildUnitInfos()
        {
            var infos = new Dictionary<UnitId, SUnitInfo>();
            // Fields come in declaration order; the first name "Group_unit" of a value gives its symbol.
            foreach (var field in typeof(UnitId).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // Everything up to the first underscore is the group name, so a group name must
                // not contain an underscore. Fields with no underscore, or one at the start, get
                // no entry.
                var underscore = field.Name.IndexOf('_');
                var id = (UnitId)field.GetValue(null);
                if (underscore > 0 && !infos.ContainsKey(id))
                {
                    // Every entry is marked InAndOutput, so the list type never filters out a
                    // known unit.
                    infos.Add(id, new SUnitInfo(SymbolOf(field.Name[(underscore + 1)..]), UnitRelevance.InAndOutput));
                }
            }

            return infos;
        }

        /// <summary>
        /// An id with no entry gives an empty string, not an exception.
        /// </summary>
        public string GetUnitText(UnitId id) => UnitInfos.TryGetValue(id, out var info) ? info.UnitText : string.Empty;

        public string GetDefaultUnit4TechText(UnitGroupId id) => GetUnitText(_unitGroupInfo.GetDefaultUnit4Tech(id));

        public string GetDefaultUnit4GuiText(UnitGroupId id) => GetUnitText(_unitGroupInfo.GetDefaultUnit4Ui(id));

        public List<string> GetAllUnitTexts(UnitGroupId groupId, UnitListType unitListType)
        {
            // List4Input selects input units and every other list type selects output units. Units
            // with no entry are dropped, and the order stays that of GetAllUnits.
            var wanted = unitListType == UnitListType.List4Input ? UnitRelevance.Input : UnitRelevance.Output;
            return _unitGroupInfo.GetAllUnits(groupId)
                .Where(id => UnitInfos.TryGetValue(id, out var info) && (info.UnitRelevance == UnitRelevance.InAndOutput || info.UnitRelevance == wanted))
                .Select(GetUnitText)
                .ToList();
        }

        public (string value, string unit) ConvertValueToUnit(SZDouble value, UnitGroupId unitGroupOfValue, UnitId targetUnit)
        {
            var converted = ConvertValueFromTechUnit(value, unitGroupOfValue, targetUnit);
            // The value is rounded to its own SigDigits; NaN gives an empty value text and still
            // returns the unit text.
            return (Format(converted, value.SigDigits), GetUnitText(targetUnit));
        }

        public (string value, string unit) ConvertIntegerValueToUnit(SZDouble valueWithInteger, UnitGroupId unitGroupOfValue, UnitId targetUnit)
        {
            var converted = ConvertValueFromTechUnit(valueWithInteger, unitGroupOfValue, targetUnit);
            // Math.Round rounds halves to even, so 2.5 gives "2" and 3.5 gives "4".
            return (Math.Round(converted).ToString("0", CultureInfo.CurrentCulture), GetUnitText(targetUnit));
        }

        public double ConvertValueFromTechUnit(SZDouble value, UnitGroupId unitGroupOfValue, UnitId targetUnit) =>
            _unitConverter.Convert(value.Value, _unitGroupInfo.GetDefaultUnit4Tech(unitGroupOfValue), targetUnit);

        /// <summary>
        /// This is the reverse of ConvertValueFromTechUnit: here targetUnit is the unit the value
        /// is given in, and the result is in the group's technical unit.
        /// </summary>
        public double ConvertValueToTechUnit(SZDouble value, UnitGroupId unitGroupOfValue, UnitId targetUnit) =>
            _unitConverter.Convert(value.Value, targetUnit, _unitGroupInfo.GetDefaultUnit4Tech(unitGroupOfValue));

        public (double value, UnitId unit) ConvertValueToOptimalUnit(double value, UnitGroupId unitGroupOfValue)
        {
            var unit = GetOptimalUnitForOneValue(value, unitGroupOfValue);
            // Returns the number itself, converted into the chosen unit, together with that unit's
            // id, unformatted.
            return (ConvertValueFromTechUnit(new SZDouble(value), unitGroupOfValue, unit), unit);
        }

        public (string value, string unit) ConvertValueToOptimalUnit(SZDouble value, UnitGroupId unitGroup) =>
            ConvertValueToUnit(value, unitGroup, GetOptimalUnitForOneValue(value.Value, unitGroup));

        public (string oneOptimal, string valueOne, string valueTwo) ConvertValuesToOptimalUnit(SZDouble valueOne, SZDouble valueTwo, UnitGroupId unitGroup)
        {
            // Both values share one unit, chosen from the larger magnitude, and each is formatted
            // with its own significant digits. The unit text is the last element of the returned
            // tuple.
            var (unit, one, two) = GetOptimalUnitAndValuesInOptimalUnit(valueOne, valueTwo, unitGroup);
            return (Format(one, valueOne.SigDigits), Format(two, valueTwo.SigDigits), GetUnitText(unit));
        }

        public UnitId GetOptimalUnitForOneValue(double value, UnitGroupId unitGroup) => GetOptimalUnitForValues(value, value, unitGroup);

        /// <summary>
        /// The optimal unit shows the larger of the two magnitudes with the fewest digits at or above 1 (e.g. 1500 W as
        /// 1.5 kW); if no unit reaches 1, the one giving the largest magnitude is taken. Without values the UI unit is used.
        /// </summary>
        public UnitId GetOptimalUnitForValues(double valueOne, double valueTwo, UnitGroupId unitGroup)
        {
            // Only the larger absolute value decides the unit. For values 0.2 and 1500 W the unit
            // is kW, and the smaller value is then shown as 0.0002 kW.
            var magnitude = Math.Max(Math.Abs(valueOne), Math.Abs(valueTwo));
            var units = _unitGroupInfo.GetAllUnits(unitGroup).ToList();
            // A zero, NaN or infinite magnitude, or a group with no units, falls back to the UI
            // default unit without any conversion.
            if (units.Count == 0 || double.IsNaN(magnitude) || double.IsInfinity(magnitude) || magnitude == 0)
            {
                return _unitGroupInfo.GetDefaultUnit4Ui(unitGroup);
            }

            var techUnit = _unitGroupInfo.GetDefaultUnit4Tech(unitGroup);
            var candidates = units.Select(unit => (unit, value: Math.Abs(_unitConverter.Convert(magnitude, techUnit, unit)))).ToList();
            var atLeastOne = candidates.Where(c => c.value >= 1).ToList();
            // Trace for 1500 W with W, kW and MW: the candidates are 1500, 1.5 and 0.0015. Of
            // those at or above 1, the smallest is 1.5, so kW is chosen. If the magnitude were
            // 0.0005 W, none would reach 1 and the largest, W, would win.
            return atLeastOne.Count > 0 ? atLeastOne.MinBy(c => c.value).unit : candidates.MaxBy(c => c.value).unit;
        }

        public (UnitId optimalUnit, double convertedValueOne, double convertedValueTwo) GetOptimalUnitAndValuesInOptimalUnit(SZDouble valueOne, SZDouble valueTwo, UnitGroupId unitGroup)
        {
            var unit = GetOptimalUnitForValues(valueOne.Value, valueTwo.Value, unitGroup);
            return (unit, ConvertValueFromTechUnit(valueOne, unitGroup, unit), ConvertValueFromTechUnit(valueTwo, unitGroup, unit));
        }

        private static string Format(double value, byte sigDigits) =>
            double.IsNaN(value) ? string.Empty : value.RoundToSigDigits(sigDigits).rounded.ToString(CultureInfo.CurrentCulture);
    }
}
