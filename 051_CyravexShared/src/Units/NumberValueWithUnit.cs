/*
 * Holds a double together with a NumberUnit and implements the arithmetic, comparison, conversion
 * and formatting of the abstract value type for it. Values in different units are combined only
 * when their units share a DefaultUnit: both sides are brought to that unit through
 * AsUnitInternal, which converts via ToDefaultUnit and FromDefaultUnit and rounds to 12 decimals.
 * Multiplication and division take their result unit from static tables keyed by default-unit
 * pairs, and ConvertToNiceUnit picks a readable unit from per-unit range groups. A
 * NullNumberValueWithUnit operand passes the unit checks first and is then replaced by its neutral
 * element. Json.NET stores the value and unit fields and restores them through the
 * JsonConstructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace Cyravex.Shared.Units
{
   internal class NumberValueWithUnit : ValueWithUnit
   {
      /// <summary>
      /// Magnitude expressed in _numberUnit, not in the default unit; every cross-unit operation
      /// converts it first.
      /// </summary>
      [JsonProperty("value")]
      private readonly double _value;
      
      /// <summary>
      /// Storage unit of _value; its DefaultUnit decides which other values it can be added to,
      /// compared with or converted to.
      /// </summary>
      [JsonProperty("numberUnit")]
      private readonly NumberUnit _numberUnit;

      #region Initialization

      /// <summary>
      /// The display unit comes from the DefaultDisplayUnit map keyed by the default unit, falling
      /// back to the value's own unit; GetDefaultDisplayUnit reads NumberUnit, so _numberUnit must
      /// be assigned before it runs.
      /// </summary>
      internal NumberValueWithUnit(double value, NumberUnit unit)
      {
         _value = value;
         _numberUnit = unit;
         DisplayUnit = GetDefaultDisplayUnit();
      }

      /// <summary>
      /// Json.NET matches the parameters to the "value" and "numberUnit" properties by name; the
      /// display unit is restored as passed instead of being recomputed.
      /// </summary>
      [JsonConstructor]
      internal NumberValueWithUnit(double value, NumberUnit numberUnit, Unit displayUnit)
      {
         _value = value;
         _numberUnit = numberUnit;
         DisplayUnit = displayUnit;
      }

      #endregion

      #region ValueWithUnit Members

      [JsonIgnore]
      internal NumberUnit NumberUnit => _numberUnit;

      [JsonIgnore]
      public override Unit Unit => NumberUnit;

      /// <summary>
      /// Negative values go through the unary minus operator; non-negative ones return the same
      /// instance.
      /// </summary>
      public override ValueWithUnit Abs()
      {
         return _value < 0 ? -this : this;
      }

      /// <summary>
      /// Adds factor times the other operand; units must share a default unit. Example with factor
      /// 1: 3 + 2 in one and the same unit instance gives 5 in that unit; in differing units both
      /// are converted to the default unit and the sum is returned in it.
      /// </summary>
      protected override ValueWithUnit Add(ValueWithUnit other, double factor)
      {
         var otherNumber = other as NumberValueWithUnit;

         // You can not add two different physics
         if (otherNumber == null || NumberUnit.DefaultUnit != otherNumber.NumberUnit.DefaultUnit)
         {
            throw new UnitException(other.Unit.Symbol + " can not be added to " + Unit.Symbol);
         }

         // The null replacement comes after the compatibility check, so a null value of an
         // incompatible unit still throws.
         var n = other as NullNumberValueWithUnit;
         if (n != null)
         {
            otherNumber = n.NeutralAddition;
         }

         // Units are the same
         if (ReferenceEquals(NumberUnit, otherNumber.NumberUnit))
         {
            // Same-unit result keeps this unit; the constructor recomputes the display unit.
            return new NumberValueWithUnit(_value + otherNumber._value* factor, NumberUnit);
         }

         // Units differ
         return new NumberValueWithUnit(AsUnitInternal(NumberUnit.DefaultUnit)._value + otherNumber.AsUnitInternal(NumberUnit.DefaultUnit)._value* factor, (NumberUnit)NumberUnit.DefaultUnit);
      }

      public override bool AsBool()
      {
         throw new UnitException("Can not be converted to Boolean");
      }

      /// <summary>
      /// The plain Number unit never shows a symbol, even when showSymbol is true.
      /// </summary>
      public override string AsDisplayValue(CultureInfo culture = null, bool showSymbol = false)
      {
         return Unit == Units.Unit.Number ? AsString(culture, false) : AsString(culture, showSymbol);
      }

      public override string AsDisplayValue(CultureInfo culture, bool showSymbol, string format)
      {
         return Unit == Units.Unit.Number ? AsString(culture, false, format) : AsString(culture, showSymbol, format);
      }

      public override double AsDouble()
      {
         return _value;
      }

      public override int AsInt()
      {
         // The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
         return (int) _value;
      }

      [Obsolete("Es ist vorgesehen, diese Methode zu entfernen, das zieht aber noch einiges an Aufwand nach sich.")]
      public override string AsLimitsDisplayValue(CultureInfo culture = null)
      {
         // Rounds to at most four decimals, converts to the display unit and returns an empty
         // string when the result prints as "0".
         var formattedValue = CorrectDoublePrecision().AsUnit(DisplayUnit);
         return formattedValue.AsString(culture) != "0" ? formattedValue.AsDisplayValue(culture) : string.Empty;
      }

      public override string AsString(CultureInfo culture = null, bool showSymbol = false)
      {
         // A null culture falls back to the invariant culture; the symbol follows after one space.
         return showSymbol ? _value.ToString(culture ?? CultureInfo.InvariantCulture) + " " + NumberUnit.Symbol : _value.ToString(culture ?? CultureInfo.InvariantCulture);
      }

      public override string AsString(CultureInfo culture, bool showSymbol, string format)
      {
         // A null format is replaced by the empty format string, which gives the general numeric
         // format.
         return showSymbol ? _value.ToString(format ?? "", culture ?? CultureInfo.InvariantCulture) + " " + NumberUnit.Symbol : _value.ToString(format ?? "", culture ?? CultureInfo.InvariantCulture);
      }

      public override ValueWithUnit AsUnit(Unit targetUnit)
      {
          return AsUnitInternal(targetUnit);
      }

      /// <summary>
      /// Shared converter for AsUnit, Add, Divide, Multiply, Modulo and the comparisons. It returns
      /// this only when both the storage and display units already equal the target; otherwise it
      /// yields a new value whose storage and display unit are both the target.
      /// </summary>
      private NumberValueWithUnit AsUnitInternal(Unit targetUnit)
      {
          if (_numberUnit == targetUnit && DisplayUnit == targetUnit)
          {
              return this;
          }

          // Check if units are compatible
          var nbTargetUnit = targetUnit as NumberUnit;
          if (nbTargetUnit == null)
          {
              throw new UnitException(Unit.Symbol + " can not be converted to " + targetUnit.Symbol);
          }

          if (_numberUnit.DefaultUnit != nbTargetUnit.DefaultUnit)
          {
              throw new UnitException(Unit.Symbol + " can not be converted to " + targetUnit.Symbol);
          }

          // Convert double
          var defaultValue = _numberUnit.ToDefaultUnit(_value);

          var convertedValue = nbTargetUnit.FromDefaultUnit(defaultValue);

          // Round value to drop small errors which may produce by double operations
          var valueWithErrorCorrection = Math.Round(convertedValue, 12);

          return new NumberValueWithUnit(valueWithErrorCorrection, nbTargetUnit, nbTargetUnit);
      }

      public override ValueWithUnit Ceiling()
      {
         return new NumberValueWithUnit(Math.Ceiling(_value), NumberUnit);
      }

      /// <summary>
      /// Orders this value against another. A String-unit string is parsed as a number (with the
      /// current culture) when this unit is named "Number"; a null other always ranks lower,
      /// returning 1; otherwise values are compared directly in the same unit or after conversion
      /// to the shared default unit.
      /// </summary>
      public override int CompareTo(ValueWithUnit other)
      {
         if (other == null)
         {
            throw new UnitException($"{Unit} can not be compared to null.");
         }

         var s = other as StringValueWithUnit;
         if (s != null && s.Unit.Name == "String" && Unit.Name == "Number" && 
             double.TryParse(s.AsString(null, false), out var x))
         {
            other = new NumberValueWithUnit(x, _numberUnit);
         }

         var otherNumber = other as NumberValueWithUnit;

         if (otherNumber == null)
         {
            throw new UnitException($"{Unit} can not be compared to {other.Unit}.");
         }

         // Units are the same
         if (_numberUnit == otherNumber._numberUnit)
         {
            if (other.IsNull)
            {
               return 1;
            }

            return _value.CompareTo(otherNumber._value);
         }

         // Unit can not be compared
         if (_numberUnit.DefaultUnit != otherNumber._numberUnit.DefaultUnit)
         {
            throw new UnitException($"{Unit} can not be compared to {other.Unit}.");
         }

         // Units can be compared
         // At last, we now convert both units to the default unit
         if (other.IsNull)
         {
            return 1;
         }

         var thisDefaultUnit = AsUnitInternal(_numberUnit.DefaultUnit);
         var otherDefaultUnit = otherNumber.AsUnitInternal(_numberUnit.DefaultUnit);

         return thisDefaultUnit._value.CompareTo(otherDefaultUnit._value);
      }

      /// <summary>
      /// Walks the groups in list order and converts to the first unit whose range [Min, Max)
      /// contains the absolute value; the comparison operators convert across units. Using the
      /// absolute value lets -0.002 and 0.002 pick the same unit while the sign is kept. Without a
      /// matching group the value is returned unchanged.
      /// </summary>
      public override ValueWithUnit ConvertToNiceUnit()
      {
         foreach (var data in GetNiceUnitGroups())
         {
            var absSelf = new NumberValueWithUnit(Math.Abs(_value), NumberUnit);
            if (absSelf >= data.Min && absSelf < data.Max)
            {
               return AsUnit(data.Unit);
            }
         }

         return this;
      }

      /// <summary>
      /// Counts decimal digits by multiplying by ten until the result is whole, stopping after
      /// five. 1.5 stops at one digit and returns this; 1.23456 reaches five digits and is rounded
      /// to 1.2346.
      /// </summary>
      private ValueWithUnit CorrectDoublePrecision()
      {
         var result = _value;
         var numberOfDigitsAfter = 0;
         while (Math.Abs(result - (int) result) > double.Epsilon && numberOfDigitsAfter <= 4)
         {
            result *= 10;
            numberOfDigitsAfter += 1;
         }

         // If we have more than 4 digits after, round it by 4
         // If we have no problem with precision, we still return the incoming value
         // The case is needed if the input number is already rounded
         if (numberOfDigitsAfter > 4)
         {
            result = Math.Round(_value * 10000, 0);
            result /= 10000;
            // Printing with "G29" and parsing back with the invariant culture yields the shortest
            // double for the rounded value before it is wrapped in the same Unit again.
            return double.Parse(result.ToString("G29", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture).As(Unit);
         }

         return this;
      }

      /// <summary>
      /// A non-null value never needs the fallback, so the argument is ignored.
      /// </summary>
      public override ValueWithUnit DefaultIfNull(ValueWithUnit value)
      {
         return this;
      }

      /// <summary>
      /// Divides after converting each operand to its own default unit; the result unit comes from
      /// GetDivisionData. Example: Watt by Volt maps to Ampere, so 60 by 12 gives 5 in Ampere. A
      /// null divisor is replaced by its NeutralMultiplication after the unit check.
      /// </summary>
      protected override ValueWithUnit Divide(ValueWithUnit divisor)
      {
          var divisorNumber = divisor as NumberValueWithUnit;

         // You can not divide by something that is no number
         if (divisorNumber == null)
         {
            throw new UnitException(divisor.Unit.Symbol + " can not be divided by " + Unit.Symbol);
         }

         var divUnit = GetDivisionData(NumberUnit.DefaultUnit, divisorNumber.NumberUnit.DefaultUnit);

         // You can not divide two unrelated physics
         if (null == divUnit)
         {
            throw new UnitException(Unit.Symbol + " can not be divided by " + divisor.Unit.Symbol);
         }

         var n = divisor as NullNumberValueWithUnit;
         if (n != null)
         {
            divisorNumber = n.NeutralMultiplication;
         }

         return new NumberValueWithUnit(
             AsUnitInternal(NumberUnit.DefaultUnit)._value / divisorNumber.AsUnitInternal(divisorNumber.NumberUnit.DefaultUnit)._value, 
             divUnit);
      }

      private Unit GetDefaultDisplayUnit()
      {
         return Units.Unit.DefaultDisplayUnit.TryGetValue(NumberUnit.DefaultUnit, out var defaultUnit) ? defaultUnit : NumberUnit;
      }

      /// <summary>
      /// Equal units give the dimensionless Number unit and a Number divisor keeps the dividend's
      /// unit; other pairs come from DivisionTable in (dividend, divisor) order without swapping,
      /// and a missing pair returns null, which callers turn into an exception.
      /// </summary>
      internal static NumberUnit GetDivisionData(Unit lhs, Unit rhs)
      {
         if (lhs == rhs)
         {
            return (NumberUnit) Units.Unit.Number;
         }

         if (rhs == Units.Unit.Number)
         {
            return (NumberUnit) lhs;
         }

         var data = Tuple.Create(lhs, rhs);

         if (!DivisionTable.ContainsKey(data))
         {
            return null;
         }

         return DivisionTable[data];
      }

      /// <summary>
      /// Mixes the unit's hash (times 397) with the raw value's hash; unchecked lets the
      /// multiplication wrap instead of throwing.
      /// </summary>
      public override int GetHashCode()
      {
         unchecked
         {
            return (_numberUnit.GetHashCode()*397) ^ _value.GetHashCode();
         }
      }

      /// <summary>
      /// Units are matched by Symbol against Number; a Number factor yields the other unit, or null
      /// if that is no NumberUnit. Table lookups try both orders: Volt times Ampere misses (Volt,
      /// Ampere) and finds (Ampere, Volt), giving Watt.
      /// </summary>
      internal static NumberUnit GetMultiplicationData(Unit lhs, Unit rhs)
      {
         // works on simple one number type rules
         if (lhs.Symbol == Units.Unit.Number.Symbol)
         {
            return rhs as NumberUnit;
         }

         if (rhs.Symbol == Units.Unit.Number.Symbol)
         {
            return lhs as NumberUnit;
         }

         // create a new unit from multiplication table
         var data = Tuple.Create(lhs, rhs);

         if (MultiplicationTable.ContainsKey(data))
         {
            return MultiplicationTable[data];
         }

         // order of factors does not matter; try other order
         var swappedData = Tuple.Create(rhs, lhs);

         return MultiplicationTable.ContainsKey(swappedData) ? MultiplicationTable[swappedData] : null;
      }

      /// <summary>
      /// Looks up the exact unit first, then its default unit; with neither present the empty
      /// sequence makes ConvertToNiceUnit return the value unchanged.
      /// </summary>
      private IEnumerable<NiceUnitData> GetNiceUnitGroups()
      {
         if (NiceUnitGroups.ContainsKey(Unit))
         {
            return NiceUnitGroups[Unit];
         }

         if (NiceUnitGroups.ContainsKey(NumberUnit.DefaultUnit))
         {
            return NiceUnitGroups[NumberUnit.DefaultUnit];
         }

         return Enumerable.Empty<NiceUnitData>();
      }

      /// <summary>
      /// When one factor is the plain Number unit, the product keeps the other factor's actual unit
      /// rather than its default unit; otherwise resultUnit is used.
      /// </summary>
      private NumberUnit GetTargetUnit(NumberUnit resultUnit, NumberValueWithUnit rhs)
      {
         // for factors that are numbers the result takes over the dimensioned factor's unit as the resultUnit
         if (rhs.NumberUnit == Units.Unit.Number)
         {
            return NumberUnit;
         }

         // for factors that are numbers the result takes over the dimensioned factor's unit as the resultUnit
         return NumberUnit == Units.Unit.Number ? rhs.NumberUnit : resultUnit;
      }

      /// <summary>
      /// Equality holds when both values, converted to the shared default unit, differ by less than
      /// DoubleTolerance.
      /// </summary>
      protected override bool IsEqual(ValueWithUnit rhs)
      {
         var rightHandSide = rhs as NumberValueWithUnit;
         if (rightHandSide == null)
         {
            throw new UnitException($"{Unit} can not be compared to {rhs?.Unit}");
         }

         // Unit can not be compared
         if (NumberUnit.DefaultUnit != rightHandSide.NumberUnit.DefaultUnit)
         {
            throw new UnitException($"{Unit} can not be compared to {rhs.Unit}");
         }

         // Units can be compared
         return Math.Abs(AsUnitInternal(NumberUnit.DefaultUnit)._value - rightHandSide.AsUnitInternal(rightHandSide.NumberUnit.DefaultUnit)._value) < DoubleTolerance;
      }

      /// <summary>
      /// Same-unit values compare raw; otherwise both are compared in the shared default unit.
      /// </summary>
      protected override bool IsGreater(ValueWithUnit rhs)
      {
         var rightHandSide = rhs as NumberValueWithUnit;
         if (rightHandSide == null)
         {
            throw new UnitException($"{Unit} can not be compared to {rhs?.Unit}");
         }

         // Units are the same
         if (_numberUnit == rightHandSide._numberUnit)
         {
            return _value > rightHandSide._value;
         }

         // Unit can not be compared
         if (NumberUnit.DefaultUnit != rightHandSide.NumberUnit.DefaultUnit)
         {
            throw new UnitException($"{Unit} can not be compared to {rhs.Unit}");
         }

         // Units can be compared
         return AsUnitInternal(NumberUnit.DefaultUnit)._value > rightHandSide.AsUnitInternal(rightHandSide.NumberUnit.DefaultUnit)._value;
      }

      /// <summary>
      /// Mirrors IsGreater with the opposite comparison.
      /// </summary>
      protected override bool IsSmaller(ValueWithUnit rhs)
      {
         var rightHandSide = rhs as NumberValueWithUnit;
         if (rightHandSide == null)
         {
            throw new UnitException($"{Unit} can not be compared to {rhs?.Unit}");
         }

         // Units are the same
         if (_numberUnit == rightHandSide._numberUnit)
         {
            return _value < rightHandSide._value;
         }

         // Unit can not be compared
         if (NumberUnit.DefaultUnit != rightHandSide.NumberUnit.DefaultUnit)
         {
            throw new UnitException($"{Unit} can not be compared to {rhs.Unit}");
         }

         // Units can be compared
         return AsUnitInternal(NumberUnit.DefaultUnit)._value < rightHandSide.AsUnitInternal(rightHandSide.NumberUnit.DefaultUnit)._value;
      }

      /// <summary>
      /// Rejects incompatible units and a null divisor. The double remainder keeps the dividend's
      /// sign, so -7 % 3 gives -1; differing units yield the result in the default unit.
      /// </summary>
      protected override ValueWithUnit Modulo(ValueWithUnit other)
      {
         var otherNumber = other as NumberValueWithUnit;

         // You can not take the modulo of two different physics
         if (otherNumber == null || NumberUnit.DefaultUnit != otherNumber.NumberUnit.DefaultUnit || otherNumber.IsNull)
         {
            throw new UnitException(other.Unit.Symbol + " can not be modulod by " + Unit.Symbol);
         }

         // Units are the same
         if (NumberUnit == otherNumber.NumberUnit)
         {
            return new NumberValueWithUnit(_value % otherNumber._value, NumberUnit);
         }

         // Units differ
         return new NumberValueWithUnit(AsUnitInternal(NumberUnit.DefaultUnit)._value % otherNumber.AsUnitInternal(NumberUnit.DefaultUnit)._value, (NumberUnit)NumberUnit.DefaultUnit);
      }


      /// <summary>
      /// Multiplies both operands in their default units, takes the result unit from
      /// GetMultiplicationData and then converts to the unit chosen by GetTargetUnit. Example: with
      /// a kilometre unit whose default is Meter, 5 km times Number 2 becomes 5000 × 2 = 10000 in
      /// Meter and is converted back to 10 km.
      /// </summary>
      protected override ValueWithUnit Multiply(ValueWithUnit rhs)
      {
         var multiplicantNumber = rhs as NumberValueWithUnit;

         // Right hand side is no number at all
         if (multiplicantNumber == null)
         {
            throw new UnitException(rhs.Unit.Symbol + " can not be multiplied with " + Unit.Symbol);
         }

         var resultUnit = GetMultiplicationData(NumberUnit.DefaultUnit, multiplicantNumber.NumberUnit.DefaultUnit);

         var target = GetTargetUnit(resultUnit, multiplicantNumber);

         // Units are not multipliable
         if (null == resultUnit)
         {
            throw new UnitException(rhs.Unit.Symbol + " can not be multiplied with " + Unit.Symbol);
         }

         var n = rhs as NullNumberValueWithUnit;
         if (n != null)
         {
            multiplicantNumber = n.NeutralMultiplication;
         }

         return new NumberValueWithUnit(
             AsUnitInternal(NumberUnit.DefaultUnit)._value * multiplicantNumber.AsUnitInternal(multiplicantNumber.NumberUnit.DefaultUnit)._value,
             resultUnit).AsUnit(target);
      }

      /// <summary>
      /// Keeps the unit; the default AwayFromZero rounds 2.5 to 3 at precision 0.
      /// </summary>
      public override ValueWithUnit Round(int precision, MidpointRounding roundingType = MidpointRounding.AwayFromZero)
      {
         return new NumberValueWithUnit(Math.Round(_value, precision, roundingType), NumberUnit);
      }

      /// <summary>
      /// Products of default units; each pair is stored once because GetMultiplicationData also
      /// tries the swapped order.
      /// </summary>
      static readonly Dictionary<Tuple<Unit, Unit>, NumberUnit> MultiplicationTable = new Dictionary<Tuple<Unit, Unit>, NumberUnit>
      {
         {Tuple.Create(Units.Unit.Meter, Units.Unit.Meter), BaseNumberUnits.SquareMeter},
         {Tuple.Create(Units.Unit.Second, Units.Unit.BitPerSecond), BaseNumberUnits.Bit},
         {Tuple.Create(Units.Unit.Second, Units.Unit.MeterPerSecond), BaseNumberUnits.Meter},
         {Tuple.Create(Units.Unit.Ampere, Units.Unit.Volt), BaseNumberUnits.Watt},
         {Tuple.Create(Units.Unit.Coloumb, Units.Unit.Hertz), BaseNumberUnits.Ampere},
      };
        /// <summary>
        /// Quotients keyed by (dividend, divisor); lookups are not swapped, so both Watt by Volt
        /// and Watt by Ampere are listed separately.
        /// </summary>
        static readonly Dictionary<Tuple<Unit, Unit>, NumberUnit> DivisionTable = new Dictionary<Tuple<Unit, Unit>, NumberUnit>
      {
            {Tuple.Create(Units.Unit.SquareMeter, Units.Unit.Meter), BaseNumberUnits.Meter},
            {Tuple.Create(Units.Unit.Bit, Units.Unit.BitPerSecond), BaseNumberUnits.Second},
            {Tuple.Create(Units.Unit.Kelvin, Units.Unit.KelvinPerSecond), BaseNumberUnits.Second},
            {Tuple.Create(Units.Unit.Meter, Units.Unit.MeterPerSecond), BaseNumberUnits.Second},
            {Tuple.Create(Units.Unit.Watt, Units.Unit.Volt), BaseNumberUnits.Ampere},
            {Tuple.Create(Units.Unit.Watt, Units.Unit.Ampere), BaseNumberUnits.Volt},
            {Tuple.Create(Units.Unit.Coloumb, Units.Unit.Ampere), BaseNumberUnits.Second},
            {Tuple.Create(Units.Unit.Ampere, Units.Unit.Coloumb), BaseNumberUnits.Hertz},
        };

      /// <summary>
      /// Candidate display units per unit, ordered from smallest to largest; ConvertToNiceUnit uses
      /// the first entry whose range contains the value.
      /// </summary>
      private static readonly Dictionary<Unit, IList<NiceUnitData>> NiceUnitGroups = new()
      {
          {Units.Unit.Ampere, new List<NiceUnitData>()
          {
              NiceUnitData.CreateBottomEnd(Units.Unit.MicroAmpere),
              NiceUnitData.CreateMiddleSegment(Units.Unit.MilliAmpere),
              NiceUnitData.CreateMiddleSegment(Units.Unit.Ampere),
              NiceUnitData.CreateTopEnd(Units.Unit.KiloAmpere)
          }}, 
          {Units.Unit.Watt, new List<NiceUnitData>()
          {
              NiceUnitData.CreateBottomEnd(Units.Unit.MilliWatt),
              NiceUnitData.CreateMiddleSegment(Units.Unit.Watt),
              NiceUnitData.CreateTopEnd(Units.Unit.KiloWatt)
          }},
          {Units.Unit.Meter, new List<NiceUnitData>()
          {
              NiceUnitData.CreateBottomEnd(Units.Unit.NanoMeter),
              NiceUnitData.CreateMiddleSegment(Units.Unit.MicroMeter),
              NiceUnitData.CreateMiddleSegment(Units.Unit.MilliMeter),
              NiceUnitData.CreateMiddleSegment(Units.Unit.Meter),
              NiceUnitData.CreateTopEnd(Units.Unit.KiloMeter),
          }},
          {Units.Unit.Gram, new List<NiceUnitData>()
          {
              NiceUnitData.CreateBottomEnd(Units.Unit.MicroGram),
              NiceUnitData.CreateMiddleSegment(Units.Unit.Gram),
              NiceUnitData.CreateTopEnd(Units.Unit.KiloGram),
          }},
      };
      #endregion
      /// <summary>
      /// Same scale as the 12-decimal rounding in AsUnitInternal; used by IsEqual.
      /// </summary>
      public const double DoubleTolerance = 0.000000000001;
   }
}
