using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using static Shared.Common.DomainModel.Commons.Formatting;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using System.Diagnostics.CodeAnalysis;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.Infrastructure.Commons.NumericValue
{
    /// <summary>
    /// Represents a double value with an according unit. Uses for calculation/GUI SZDouble.
    /// </summary>
    public class NumericOutputValue
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether fix unit identifier should be used. Implies that <see cref="UnitId"/> is not null.
        /// </summary>
        public bool UseFixUnit { get; }

        /// <summary>
        /// Gets the unit identifier if used by the property. Should be null when the property <see cref="UseFixUnit"/> is false.
        /// </summary>
        public UnitId UnitId { get; }

        /// <summary>
        /// Gets the text of the unit identified by <see cref="UnitId"/>.
        /// </summary>
        public string UnitText => UnitGlobalization.GetUnitText(UnitId);

        /// <summary>
        /// Gets a value indicating whether this instance use fix amount of decimal places.
        /// In this case, <see cref="DecimalPlaces"/> should be not null.
        /// </summary>
        public bool UseFixAmountOfDecimalPlaces { get; }

        /// <summary>
        /// Gets the amount of decimal places when the property <see cref="UseFixAmountOfDecimalPlaces"/> is true.
        /// </summary>
        public long DecimalPlaces { get; }

        /// <summary>
        /// Gets the domain value of the object can be null if <see cref="FallbackText" /> is filled.
        /// </summary>
        [AllowNull] public SZDouble? DomainValue => _domainValue;
        private readonly SZDouble? _domainValue = default;

        /// <summary>
        /// Gets the further domain value of the object can be null if <see cref="DomainValue" /> is filled..
        /// </summary>
        [AllowNull] public SZDouble? DomainValueEx => _domainValueEx;
        private readonly SZDouble? _domainValueEx = default;

        /// <summary>
        /// Gets the unit group identifier.
        /// </summary>
        /// <value>
        /// The unit group identifier.
        /// </value>
        public UnitGroupId UnitGroupId { get; }

        /// <summary>
        /// Gets the separator.
        /// </summary>
        public Separator Separator { get; }

        /// <summary>
        /// Gets the fallback text.
        /// </summary>
        [AllowNull] public string FallbackText { get; }

        /// <summary>
        /// Gets the value text (double value and unit is exclusive and not combined back to a string)
        /// </summary>
        public string ValueText
        {
            get
            {
                return ToString(System.Globalization.CultureInfo.InvariantCulture).Item1;
            }
        }

        private IUnitGlobalization UnitGlobalization { get; } =
            UnitGlobalizationFactory.MakeUnitGlobalization();

        private IUnitGroupInfo UnitGroupInfo { get; } =
            UnitGroupInfoFactory.MakeUnitGroupInfo();

        #endregion

        #region Construction/Deconstruction

        /// <summary>
        /// Use only to show the amount of decimal places in the gui.
        /// Initializes a new instance of the <see cref="NumericOutputValue"/> class.
        /// </summary>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="decimalPlaces">The decimal places.</param>
        public NumericOutputValue(double domainValue, long decimalPlaces)
        {
            // Unlike the nullable-double constructors, which pass 3 as the second SZDouble
            // argument, this constructor uses the single-argument SZDouble constructor.
            _domainValue = new SZDouble(domainValue);
            // With fixed decimal places and UnitGroupId.NotDefined, ToString skips the unit lookup
            // and returns an empty unit text.
            UseFixAmountOfDecimalPlaces = true;
            DecimalPlaces = decimalPlaces;
            UnitGroupId = UnitGroupId.NotDefined;
            _domainValueEx = default(SZDouble?);
            Separator = Separator.Empty;
            UnitGroupId = UnitGroupId.NotDefined;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValue"/> class.
        /// </summary>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="unitGroupId">The unit group id.</param>
        /// <param name="fallbackText">The fallback text.</param>
        /// <param name="unitId">The unit id.</param>
        public NumericOutputValue(SZDouble? domainValue, UnitGroupId unitGroupId, string fallbackText, UnitId unitId)
            : this(domainValue, unitGroupId, fallbackText)
        {
            // This runs after the chained constructor, so UseFixUnit and UnitId are only set once
            // the value and fallback are already in place.
            UseFixUnit = true;
            UnitId = unitId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValue"/> class.
        /// </summary>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="unitGroupId">The unit group id.</param>
        /// <param name="fallbackText">The fallback text.</param>
        /// <summary>
        /// A value of the unit group without a fallback text (the printing and UI callers' form).
        /// </summary>
        public NumericOutputValue(SZDouble? domainValue, UnitGroupId unitGroupId)
            : this(domainValue, unitGroupId, null)
        {
        }

        /// <summary>
        /// A plain number without a unit (ratios, factors, safety factors: the motor printing's form).
        /// </summary>
        public NumericOutputValue(double? domainValue)
            : this(domainValue, UnitGroupId.NotDefined)
        {
        }

        /// <summary>
        /// A plain number without a unit (ratios, factors, safety factors: the motor printing's form).
        /// </summary>
        public NumericOutputValue(SZDouble? domainValue)
            : this(domainValue, UnitGroupId.NotDefined)
        {
        }

        /// <summary>
        /// A value of the unit group without a fallback text (the printing and UI callers' form).
        /// </summary>
        public NumericOutputValue(double? domainValue, UnitGroupId unitGroupId)
            : this(domainValue, unitGroupId, (string)null)
        {
        }

        public NumericOutputValue(SZDouble? domainValue, UnitGroupId unitGroupId, string fallbackText)
        {
            _domainValue = domainValue;
            UnitGroupId = unitGroupId;
            // A missing fallback leaves FallbackText null. ToString treats null (not-available
            // unit) differently from an empty string, which takes the fallback branch.
            if (fallbackText != null)
            {
                FallbackText = fallbackText;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValue"/> class.
        /// </summary>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="domainValueEx">The domain value2.</param>
        /// <param name="unitGroupId">The unit group identifier.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="fallbackText">The fallback text.</param>
        public NumericOutputValue(
                                  SZDouble? domainValue,
                                  SZDouble? domainValueEx,
                                  UnitGroupId unitGroupId,
                                  Separator separator,
                                  string fallbackText)
        {
            _domainValue = domainValue;
            _domainValueEx = domainValueEx;
            Separator = separator;
            UnitGroupId = unitGroupId;
            if (fallbackText != null)
            {
                FallbackText = fallbackText;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValue"/> class.
        /// </summary>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="unitGroupId">The unit group id.</param>
        /// <param name="fallbackText">The fallback text.</param>
        /// <param name="unitId">The unit id.</param>
        public NumericOutputValue(double? domainValue, UnitGroupId unitGroupId, string fallbackText, UnitId unitId)
        : this(domainValue, unitGroupId, fallbackText)
        {
            UseFixUnit = true;
            UnitId = unitId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValue"/> class.
        /// </summary>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="decimalPlaces">The fix amount of decimal places.</param>
        /// <param name="unitGroupId">The unit group id.</param>
        /// <param name="fallbackText">The fallback text.</param>
        /// <param name="unitId">The unit id.</param>
        public NumericOutputValue(double? domainValue, long decimalPlaces, UnitGroupId unitGroupId, string fallbackText, UnitId unitId)
        : this(domainValue, unitGroupId, fallbackText)
        {
            UseFixAmountOfDecimalPlaces = true;
            DecimalPlaces = decimalPlaces;
            UseFixUnit = true;
            UnitId = unitId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValue"/> class with a fix amount of decimal places
        /// in the unit of the group's current setting.
        /// </summary>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="decimalPlaces">The fix amount of decimal places.</param>
        /// <param name="unitGroupId">The unit group id.</param>
        public NumericOutputValue(double? domainValue, long decimalPlaces, UnitGroupId unitGroupId)
        : this(domainValue, unitGroupId, null)
        {
            UseFixAmountOfDecimalPlaces = true;
            DecimalPlaces = decimalPlaces;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValue"/> class.
        /// </summary>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="unitGroupId">The unit group id.</param>
        /// <param name="fallbackText">The fallback text.</param>
        public NumericOutputValue(double? domainValue, UnitGroupId unitGroupId, string fallbackText)
        {
            // A missing value also resets the unit group to NotDefined. ToString then shows a
            // fallback text in the unit slot instead of the value slot.
            if (domainValue.HasValue)
            {
                // All nullable-double constructors wrap the value with 3 as the second SZDouble
                // argument.
                _domainValue = new SZDouble(domainValue.Value, 3);
                UnitGroupId = unitGroupId;
            }
            else
            {
                UnitGroupId = UnitGroupId.NotDefined;
            }

            if (fallbackText != null)
            {
                FallbackText = fallbackText;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValue"/> class.
        /// </summary>
        /// <param name="domainValue">The domain value.</param>
        /// <param name="domaianValueEx">The domain value 2.</param>
        /// <param name="unitGroupId">The unit group identifier.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="fallbackText">The fallback text.</param>
        public NumericOutputValue(
                                  double domainValue,
                                  double domaianValueEx,
                                  UnitGroupId unitGroupId,
                                  Separator separator,
                                  string fallbackText)
        : this(new SZDouble(domainValue, 3), new SZDouble(domaianValueEx, 3), unitGroupId, separator, fallbackText)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericOutputValue" /> class.
        /// </summary>
        public NumericOutputValue()
        {
            // With no values and no fallback, ToString gives an empty value and "ID_NotAvailable"
            // as the unit.
            _domainValue = default(SZDouble?);
            _domainValueEx = default(SZDouble?);
            Separator = Separator.Empty;
            UnitGroupId = UnitGroupId.NotDefined;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified <see cref="Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var other = obj as NumericOutputValue;

            if (other is null)
            {
                return false;
            }

            if (!other.UnitGroupId.Equals(UnitGroupId))
            {
                return false;
            }

            if (!other.Separator.Equals(Separator))
            {
                return false;
            }

            // These null checks run before any value is compared, so .Value is only read further
            // down when both sides have a value.
            if (other.DomainValue == null && DomainValue != null)
            {
                return false;
            }

            if (other.DomainValueEx == null && DomainValueEx != null)
            {
                return false;
            }

            if (other.DomainValue != null && DomainValue == null)
            {
                return false;
            }

            if (other.DomainValueEx != null && DomainValueEx == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(other.FallbackText) && !string.IsNullOrEmpty(FallbackText))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(other.FallbackText) && string.IsNullOrEmpty(FallbackText))
            {
                return false;
            }

            if (other.DomainValue != null && DomainValue != null)
            {
                // The same number with different significant digits is treated as unequal.
                if (other.DomainValue.Value.SigDigits != DomainValue.Value.SigDigits)
                {
                    return false;
                }

                // Values are compared through Double.IsEqual, not with ==.
                if (!Double.IsEqual(other.DomainValue.Value, DomainValue.Value))
                {
                    return false;
                }
            }

            if (other.DomainValueEx != null && DomainValueEx != null)
            {
                if (other.DomainValueEx.Value.SigDigits != DomainValueEx.Value.SigDigits)
                {
                    return false;
                }

                if (!Double.IsEqual(other.DomainValueEx.Value, DomainValueEx.Value))
                {
                    return false;
                }
            }

            if (other.FallbackText != FallbackText)
            {
                return false;
            }

            if (!other.UseFixAmountOfDecimalPlaces.Equals(UseFixAmountOfDecimalPlaces))
            {
                return false;
            }

            if (!other.DecimalPlaces.Equals(DecimalPlaces))
            {
                return false;
            }

            if (!other.UseFixUnit.Equals(UseFixUnit))
            {
                return false;
            }

            if (!other.UnitId.Equals(UnitId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Member hashes are combined by addition. Absent values and an empty fallback text add
            // nothing.
            var retValue = UnitGroupId.GetHashCode();
            retValue += Separator.GetHashCode();
            if (DomainValue != null)
            {
                retValue += DomainValue.GetHashCode();
            }

            if (DomainValueEx != null)
            {
                retValue += DomainValueEx.GetHashCode();
            }

            if (!string.IsNullOrEmpty(FallbackText))
            {
                retValue += FallbackText.GetHashCode();
            }

            retValue += UseFixAmountOfDecimalPlaces.GetHashCode();
            retValue += DecimalPlaces.GetHashCode();
            retValue += UseFixUnit.GetHashCode();
            retValue += UnitId.GetHashCode();
            return retValue;
        }

        /// <summary>
        /// Converts a <see cref="NumericOutputValue" /> to a string.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Value and unit are always joined by one space. For example, "1.5" and "m" give "1.5
            // m", and an empty value gives a leading space.
            var (value, unit) = ToString(System.Globalization.CultureInfo.CurrentCulture);
            return value + " " + unit;
        }

        /// <summary>
        /// Converts the <see cref="NumericOutputValue"/> to its string representation using the current culture
        /// </summary>
        /// <param name="culture">The culture to use for formatting the string.</param>
        /// <returns> A tuple including the double value and the unit as a string.</returns>
        public (string Value, string Unit) ToString(System.Globalization.CultureInfo culture)
        {
            var formattedValue = string.Empty;
            string unitAsString;

            // The fixed-decimal path returns here, so range formatting and FallbackText are never
            // used for such instances.
            if (UseFixAmountOfDecimalPlaces)
            {
                unitAsString = string.Empty;

                if (!UnitGroupId.Equals(UnitGroupId.NotDefined))
                {
                    // Only the unit text (Item2) is taken from the conversion. The number itself
                    // is formatted below with the fixed decimal places.
                    unitAsString = UnitGlobalization.ConvertValueToUnit(DomainValue!.Value, UnitGroupId, UnitId).Item2;
                }

                formattedValue = string.Empty;
                if (DomainValue != null)
                {
                    formattedValue = GuiRelevant.Value2StringWithFixDecimalPlaces(DomainValue.Value.Value, DecimalPlaces, culture);
                }
                else
                {
                    // A missing value is shown as an empty value with the not-available key as the
                    // unit.
                    unitAsString = "ID_NotAvailable";
                }

                return (formattedValue, unitAsString);
            }

            // This is the default unit text for every later branch that does not set one.
            unitAsString = "ID_NotAvailable";
            UnitId unitIdToUse;

            // The range form needs both values and neither may be NaN. Otherwise the single value
            // is shown, or the fallback if that value is missing or NaN.
            if (DomainValue != null && DomainValueEx != null && !double.IsNaN(DomainValue.Value.Value) && !double.IsNaN(DomainValueEx.Value.Value))
            {
                var firstValue = DomainValue.Value;
                var secondValue = DomainValueEx.Value;

                // For a Minus range the smaller value comes first. For example, 10 and 5 are shown
                // as 5 then 10.
                if (Separator == Separator.Hyphen)
                {
                    if (Double.IsGreater(firstValue, secondValue))
                    {
                        secondValue = DomainValue.Value;
                        firstValue = DomainValueEx.Value;
                    }
                }

                // The unit is chosen from the second value (the upper bound of a Minus range) and
                // reused for both, so both numbers share one unit.
                unitIdToUse = UnitGlobalization.GetOptimalUnitForOneValue(secondValue.Value, UnitGroupId);
                var firstText = UnitGlobalization.ConvertValueToUnit(firstValue, UnitGroupId, unitIdToUse).Item1;
                (var secondText, unitAsString) = UnitGlobalization.ConvertValueToUnit(secondValue, UnitGroupId, unitIdToUse);
                // Converted texts are parsed and reformatted so that both numbers use the
                // requested culture.
                formattedValue = SetNumberCultureTo(firstText, culture) + SeparatorExtension.GetSeparatorText(Separator) + SetNumberCultureTo(secondText, culture);
            }
            else if (DomainValue != null && !double.IsNaN(DomainValue.Value.Value))
            {
                // Zero is always shown in the group's default UI unit, even when UseFixUnit is
                // set.
                if (Double.IsEqual(DomainValue.Value.Value, 0))
                {
                    unitIdToUse = UnitGroupInfo.GetDefaultUnit4Ui(UnitGroupId);
                    (formattedValue, unitAsString) = UnitGlobalization.ConvertValueToUnit(DomainValue.Value, UnitGroupId, unitIdToUse);
                    formattedValue = SetNumberCultureTo(formattedValue, culture);
                }
                else if (UseFixUnit)
                {
                    (formattedValue, unitAsString) = UnitGlobalization.ConvertValueToUnit(DomainValue.Value, UnitGroupId, UnitId);
                    formattedValue = SetNumberCultureTo(formattedValue, culture);
                }
                else
                {
                    (formattedValue, unitAsString) = UnitGlobalization.ConvertValueToOptimalUnit(DomainValue.Value, UnitGroupId);
                    formattedValue = SetNumberCultureTo(formattedValue, culture);
                }
            }
            else if (FallbackText is null)
            {
                // This case covers no usable value and no fallback text.
                unitAsString = "ID_NotAvailable";
                formattedValue = string.Empty;
            }
            else
            {
                // With no unit group, the fallback text goes into the unit slot and the value
                // stays empty. Otherwise the fallback is the value, followed by the group's
                // default unit text.
                if (UnitGroupId.Equals(UnitGroupId.NotDefined))
                {
                    unitAsString = FallbackText;
                    formattedValue = string.Empty;
                }
                else
                {
                    formattedValue = FallbackText;
                    unitAsString = UnitGlobalization.GetDefaultUnit4GuiText(UnitGroupId);
                }
            }

            return (formattedValue, unitAsString);
        }

        /// <summary>
        /// Create an Instance for cable-length with default unitGroupID, decimalPlaces and unitId.
        /// </summary>
        /// <returns>A <see cref="NumericOutputValue"/>.</returns>
        public static NumericOutputValue CreateInstanceForCableLength(double? value)
        {
            // Cable lengths use 2 decimal places in centimetres and have no fallback. A null value
            // shows as an empty value with the not-available unit.
            return new NumericOutputValue(value, 2, UnitGroupId.Length, null, UnitId.Cmeters);
        }
        #endregion Public methods

        private string SetNumberCultureTo(string numericString, System.Globalization.CultureInfo culture)
        {
            // The text from the unit conversion is parsed back with SZDouble.Parse, so it must be
            // in a form that Parse accepts.
            return GuiRelevant.Double2String(SZDouble.Parse(numericString), culture);
        }
    }
}
