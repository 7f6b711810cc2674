using System;
using Newtonsoft.Json;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using Shared.Common.DomainModel;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.Infrastructure.Commons.NumericValue
{
    /// <summary>
    /// typesafe value which is handled in ui by a text field only. means this value can not be changed by dropdown button like ComboBox or similar type.
    /// </summary>
    public sealed class NumericInputValue : IEquatable<NumericInputValue>, ICloneable<NumericInputValue>
    {

        private static readonly IUnitGroupInfo UnitGroupInfo;
        

        static NumericInputValue()
        {
            // Built once for the type and shared by every instance. It supplies the default UI
            // unit when no unit is passed.
            UnitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();            
        }

        /// <summary>
        /// Value is in domain unit (internal used unit instead of display unit).
        /// <para>Must be always an SI (scientific unit) unit.</para>
        /// domainValue must be > MinValue and smaller then MaxValue. ctor is used by the chain,
        /// so we made a correction automatically here
        /// </summary>
        public NumericInputValue(SZDouble? domainValue, UnitId userUnitId, UnitGroupId unitGroupId, double? minValue, double? maxValue, bool isReadOnly, NumberType numberType = NumberType.Double, byte? fixSigDigits = null, int? fixDecimalPlaces = null)
        {

            UserUnitId = userUnitId;
            UnitGroupId = unitGroupId;
            NumberType = numberType;
            IsReadOnly = isReadOnly;
            FixSigDigits = fixSigDigits;
            FixDecimalPlaces = fixDecimalPlaces;

            // Values are clamped only when both limits are given, and reversed limits are swapped
            // first. Example: min 10, max 0 and value 12 give MinValue 0, MaxValue 10 and value
            // 10. The value keeps its SigDigits.
            if (minValue is not null && maxValue is not null)
            {
                MinValue = Math.Min(minValue.Value, maxValue.Value);
                MaxValue = Math.Max(minValue.Value, maxValue.Value);
                if (domainValue is not null)
                {
                    DomainValue = new SZDouble(Math.Min(domainValue.Value.Value, MaxValue.Value),
                        domainValue.Value.SigDigits);
                    DomainValue = new SZDouble(Math.Max(DomainValue.Value.Value, MinValue.Value),
                        domainValue.Value.SigDigits);
                }
            }
            else
            {
                // With only one limit or none, the value and limits are stored exactly as passed
                // and nothing is clamped here.
                DomainValue = domainValue;
                MinValue = minValue;
                MaxValue = maxValue;
            }

        }        

        /// <summary>
        /// Copies only units and limits from source. IsReadOnly is always false, and the default,
        /// number type and fixed digits fall back to the constructor defaults.
        /// </summary>
        public NumericInputValue(SZDouble? domainValue, NumericInputValue source)
            : this(domainValue, source.UserUnitId, source.UnitGroupId, source.MinValue, source.MaxValue, false)
        {
            
        }

        public NumericInputValue(SZDouble? domainValue, UnitId userUnitId, UnitGroupId unitGroupId, double? minValue, double? maxValue, double? defaultValue, bool isReadOnly, NumberType numberType = NumberType.Double, byte? fixSigDigits = null, int? fixDecimalPlaces = null)
            : this(domainValue, userUnitId, unitGroupId, minValue, maxValue, isReadOnly, numberType, fixSigDigits, fixDecimalPlaces)
        {
            // This runs after the chained constructor, so it can overwrite the value that
            // constructor already stored.
            DefaultValue = defaultValue;
            // A default changes the value only when it is null or lies outside a single given
            // limit. The comparisons use the limits as passed, not the swapped ones.
            if (defaultValue is not null)
            {
                var isValueNull = (domainValue is null);
                var isMinValueNotNullAndValueLower = !isValueNull && ((minValue is not null) && Double.IsLower(domainValue!.Value.Value, minValue.Value));
                var isMaxValueNotNullAndValueLower = !isValueNull && ((maxValue is not null) && Double.IsGreater(domainValue!.Value.Value, maxValue.Value));
                
                if (isValueNull)
                {                    
                    // A null value takes the default, which is not clamped to the limits.
                    DomainValue = new SZDouble(defaultValue.Value);
                }
                else if (isMinValueNotNullAndValueLower) // if user value is smaler then min value, take min value
                {
                    // A value replaced by a limit gets a new SZDouble built only from that limit,
                    // so its SigDigits are not kept.
                    DomainValue = new SZDouble(minValue!.Value);
                }
                else if (isMaxValueNotNullAndValueLower) // if user value is greater then max value, take max value
                {
                    DomainValue = new SZDouble(maxValue!.Value);
                }
                
            }
        }        

        public NumericInputValue(SZDouble? domainValue, UnitGroupId unitGroupId, double? minValue, double? maxValue, bool isReadOnly, NumberType numberType = NumberType.Double, byte? fixSigDigits = null, int? fixDecimalPlaces = null)
           : this(domainValue, UnitGroupInfo.GetDefaultUnit4Ui(unitGroupId), unitGroupId, minValue, maxValue, isReadOnly, numberType, fixSigDigits, fixDecimalPlaces)

        {
        }

        public NumericInputValue(SZDouble? domainValue, UnitGroupId unitGroupId, UnitId unitId, double? minValue, double? maxValue, bool isReadOnly, NumberType numberType = NumberType.Double, byte? fixSigDigits = null, int? fixDecimalPlaces = null)
            : this(domainValue, unitId, unitGroupId, minValue, maxValue, isReadOnly, numberType, fixSigDigits, fixDecimalPlaces)
        {
        }

        /// <summary>
        /// An editable value (not read-only) with a range; callers in 151 name no read-only flag.
        /// </summary>
        public NumericInputValue(SZDouble? domainValue, UnitId userUnitId, UnitGroupId unitGroupId, double? minValue, double? maxValue)
            : this(domainValue, userUnitId, unitGroupId, minValue, maxValue, false)
        {
        }

        /// <summary>
        /// An editable value (not read-only) with a range in the unit group's default unit; 102's axis view models
        /// name no read-only flag and give the decimal places to show.
        /// </summary>
        public NumericInputValue(SZDouble? domainValue, UnitGroupId unitGroupId, double? minValue, double? maxValue, NumberType numberType = NumberType.Double, int? decimalPlaces = null)
            : this(domainValue, unitGroupId, minValue, maxValue, false, numberType, null, decimalPlaces)
        {
        }

        /// <summary>
        /// An editable value (not read-only) without a range; callers in 151 name no read-only flag.
        /// </summary>
        public NumericInputValue(SZDouble? domainValue, UnitGroupId unitGroupId)
            : this(domainValue, unitGroupId, false)
        {
        }

        public NumericInputValue(SZDouble? domainValue, UnitGroupId unitGroupId, bool isReadOnly, NumberType numberType = NumberType.Double, byte? fixSigDigits = null, int? fixDecimalPlaces = null)
            : this(domainValue, UnitGroupInfo.GetDefaultUnit4Ui(unitGroupId), unitGroupId, null, null, isReadOnly, numberType, fixSigDigits, fixDecimalPlaces)
        {
            DomainValue = domainValue;
            UserUnitId = UnitGroupInfo.GetDefaultUnit4Ui(unitGroupId);
            UnitGroupId = unitGroupId;
        }

        /// <summary>
        /// ctor for using this type as null object; use this for defaults in other objects for an uninitialized NumericInputValue
        /// </summary>
        [JsonConstructor]
        public NumericInputValue() : this
        (
                new SZDouble(),
                UnitId.Unknown,
                UnitGroupId.None,
                null,
                null,
                false,
                NumberType.Double,
                null,
                null
        )
        {
            
        }

        public SZDouble? DomainValue { get; }
        public UnitId UserUnitId { get; }
        public UnitGroupId UnitGroupId { get; }        

        public double? MinValue { get; }
        public double? MaxValue { get; }
        public double? DefaultValue { get; }
        public NumberType NumberType { get; }
        public bool IsReadOnly { get; }

        /// <summary>
        /// If set > 0 , the UI must be display a number of significant digits
        /// according to this property and<br/>
        /// "SigDigits" of <see cref="DomainValue"/> AND "UserUnitId"
        /// have to be adapted as SigDigit-count of UI value.<br/>
        /// Example "4" "reduce sig digits of 1.123456 to 4 results in 1.123"
        /// </summary>
        public byte? FixSigDigits { get; }


        /// <summary>
        /// If set > 0 , the UI must be display the number of decimal places
        /// according to this property<br/>
        /// Example "3" "and given number is 7.7656, then ui shows 7.766"
        /// </summary>
        public int? FixDecimalPlaces { get; }

        public override bool Equals(object? obj)
        {
            return Equals(obj as NumericInputValue);
        }

        public bool Equals(NumericInputValue? other)
        {
            // Limits and default are compared with Double.IsEqual, not with ==.
            return other is not null &&
                   AreDomainValuesEqual(DomainValue, other.DomainValue) &&
                   UserUnitId == other.UserUnitId &&
                   UnitGroupId == other.UnitGroupId &&
                   Double.IsEqual(MinValue,other.MinValue) &&
                   Double.IsEqual(MaxValue,other.MaxValue) &&
                   Double.IsEqual(DefaultValue,other.DefaultValue) &&
                   NumberType == other.NumberType &&
                   IsReadOnly == other.IsReadOnly &&
                   (int?)FixSigDigits == (int?)other.FixSigDigits &&                   
                   FixDecimalPlaces == other.FixDecimalPlaces;
        }

        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise the values must compare equal and
        /// have the same SigDigits.
        /// </summary>
        public bool AreDomainValuesEqual(SZDouble? x, SZDouble? y)
        {
            if(x is null &&  y is null)
                return true;

            if (x is null ^ y is null)
                return false;
            
            if (Double.IsEqual(x, y))
                return x!.Value.SigDigits == y!.Value.SigDigits;

            return false;
        }

        /// <summary>
        /// Hashes the stored values as they are. Keep the field set in step with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(DomainValue);
            hashCode.Add(UserUnitId);
            hashCode.Add(UnitGroupId);
            hashCode.Add(MinValue);
            hashCode.Add(MaxValue);
            hashCode.Add(DefaultValue);
            hashCode.Add(NumberType);
            hashCode.Add(IsReadOnly);
            hashCode.Add(FixSigDigits);            
            hashCode.Add(FixDecimalPlaces);            

            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Goes through the default-aware constructor so DefaultValue is carried over. If
        /// DomainValue is null and a default is set, the clone holds the default instead of null.
        /// </summary>
        public NumericInputValue Clone()
        {
            return new NumericInputValue(DomainValue, UserUnitId, UnitGroupId, MinValue, MaxValue, DefaultValue, IsReadOnly, NumberType, FixSigDigits, FixDecimalPlaces);
        }
    }
}
