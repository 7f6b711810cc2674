/*
 * Holds a text value tagged with a unit, String unless another unit such as AmericanWireGauge is
 * given. Arithmetic, rounding and numeric accessors throw UnitException, while comparisons work
 * ordinally on the raw text. AsUnit and TryConvertTo share the same order of conversions to
 * String, Bool or a number unit; AsUnit throws when parsing fails, whereas TryConvertTo returns
 * false together with a null value of the target unit.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Cyravex.Shared.Units
{
   internal class StringValueWithUnit : ValueWithUnit
   {
      /// <summary>
      /// Interned in the constructor, so equal texts share one string instance.
      /// </summary>
      [JsonProperty("value")]
      private readonly string _value;

      /// <summary>
      /// string.Intern throws ArgumentNullException for a null value; a null unit falls back to
      /// String.
      /// </summary>
      public StringValueWithUnit(string value, Unit unit = null)
      {
         _value = string.Intern(value);
         Unit = unit ?? Units.Unit.String;
      }

      public override Unit Unit {get;}

      protected override ValueWithUnit Add(ValueWithUnit other, double factor)
      {
         // You can not add two different physics
         throw new UnitException(other.Unit.Symbol + " can not be added to " + Unit.Symbol);
      }

      public override bool AsBool()
      {
         throw new UnitException("Can not be converted to Boolean");
      }

      public override string AsDisplayValue(CultureInfo culture = null, bool showSymbol = false)
      {
          // AmericanWireGauge puts the symbol before the text, String shows none and any other
          // unit appends it after a space; the culture is ignored.
          return showSymbol ? (Unit == Units.Unit.AmericanWireGauge ? Unit.Symbol + " " + _value : Unit == Units.Unit.String ? _value : _value + " " + Unit.Symbol) : _value;
      }

      public override string AsDisplayValue(CultureInfo culture, bool showSymbol, string format)
      {
         // The format has no meaning for text and is ignored.
         return AsDisplayValue(culture, showSymbol);
      }

      public override double AsDouble()
      {
         throw new UnitException("Cannot convert non Number Unit to Double");
      }

      public override int AsInt()
      {
         throw new UnitException("Cannot convert non Number Unit to Int");
      }

      [Obsolete("Es ist vorgesehen, diese Methode zu entfernen, das zieht aber noch einiges an Aufwand nach sich.")]
      public override string AsLimitsDisplayValue(CultureInfo culture = null)
      {
         return _value;
      }

      public override string AsString(CultureInfo culture = null, bool showSymbol = false)
      {
         return _value;
      }

      public override string AsString(CultureInfo culture, bool showSymbol, string format)
      {
         return AsString(culture, showSymbol);
      }

      /// <summary>
      /// Tries String, then Bool, then any number unit; a text that fails the Bool parse falls
      /// through to the number check and otherwise throws.
      /// </summary>
      public override ValueWithUnit AsUnit(Unit targetUnit)
      {
         if (targetUnit == Units.Unit.String)
         {
            return this;
         }

         if (targetUnit == Units.Unit.Bool && TryParseToBool(_value, out var boolValue))
         {
            return Create(boolValue);
         }

         if (targetUnit.IsNumberUnit() && TryParseToDouble(_value, out var doubleValue))
         {
            return Create(doubleValue, targetUnit);
         }
         
         throw new UnitException("can not be converted");
      }

      public override ValueWithUnit Ceiling()
      {
         throw new UnitException("Can not use Ceiling for NonNumberUnits");
      }

      /// <summary>
      /// Two AmericanWireGauge values compare ordinally; otherwise the other value must carry the
      /// String unit and a null other ranks lower. Ordinal order is by character code, so "10"
      /// sorts before "9".
      /// </summary>
      public override int CompareTo(ValueWithUnit other)
      {
         if (other == null)
         {
            throw new UnitException($"{Unit} can not be compared to null.");
         }

         if (Unit == Units.Unit.AmericanWireGauge && other.Unit == Units.Unit.AmericanWireGauge)
         {
            return string.CompareOrdinal(_value, ((StringValueWithUnit)other)._value);
         }

         if (other.Unit != Units.Unit.String)
         {
            throw new UnitException($"{Unit} can not be compared to {other.Unit}.");
         }

         if (other.IsNull)
         {
            return 1;
         }

         return string.CompareOrdinal(_value, ((StringValueWithUnit)other)._value);
      }

      public override ValueWithUnit ConvertToNiceUnit()
      {
         return this;
      }

      public override ValueWithUnit DefaultIfNull(ValueWithUnit value)
      {
         return this;

      }

      protected override ValueWithUnit Divide(ValueWithUnit divisor)
      {
         throw new UnitException(Unit.Symbol + " can not be divided by " + divisor.Unit.Symbol);
      }

      /// <summary>
      /// Only the texts are compared ordinally; the units are not checked.
      /// </summary>
      protected override bool IsEqual(ValueWithUnit rhs)
      {
         var rightHandSide = rhs as StringValueWithUnit;
         if (rightHandSide == null)
         {
            throw new UnitException($"{Unit} can not be compared to {rhs?.Unit}");
         }

         return _value == rightHandSide._value;
      }

      protected override bool IsGreater(ValueWithUnit rhs)
      {
         var rightHandSide = rhs as StringValueWithUnit;
         if (rightHandSide == null)
         {
            throw new UnitException($"{Unit} can not be compared to {rhs?.Unit}");
         }

         return string.Compare(_value, rightHandSide._value, StringComparison.Ordinal) > 0;
      }

      protected override bool IsSmaller(ValueWithUnit rhs)
      {
         var rightHandSide = rhs as StringValueWithUnit;
         if (rightHandSide == null)
         {
            throw new UnitException($"{Unit} can not be compared to {rhs?.Unit}");
         }

         return string.Compare(_value, rightHandSide._value, StringComparison.Ordinal) < 0;
      }

      protected override ValueWithUnit Modulo(ValueWithUnit other)
      {
         throw new UnitException("Not a NumberValueWithUnit");
      }

      protected override ValueWithUnit Multiply(ValueWithUnit rhs)
      {
         // Right hand side is no number at all
         throw new UnitException(rhs.Unit.Symbol + " can not be multiplied with " + Unit.Symbol);
      }

      public override ValueWithUnit Round(int precision, MidpointRounding roundingType = MidpointRounding.AwayFromZero)
      {
         throw new UnitException("Can not use Round for NonNumberUnits");
      }

      /// <summary>
      /// Same conversion order as AsUnit, but a failed parse returns false and a null value of the
      /// target unit instead of throwing.
      /// </summary>
      public override bool TryConvertTo(Unit targetUnit, out ValueWithUnit resultValue)
      {
         if (targetUnit == Units.Unit.String)
         {
            resultValue = this;
            return true;
         }

         if (targetUnit == Units.Unit.Bool && TryParseToBool(_value, out var boolValue))
         {
            resultValue = Create(boolValue);
            return true;
         }

         if (targetUnit.IsNumberUnit() && TryParseToDouble(_value, out var doubleValue))
         {
            resultValue = Create(doubleValue, targetUnit);
            return true;
         }

         resultValue = CreateNull(targetUnit);
         return false;
      }
   }
}
