/*
 * Lets System.Text.Json store a value as another type: Write maps the value through ToSubstitute
 * and serializes that, and Read deserializes the substitute and maps it back through ToOriginal.
 * Subclasses may supply these delegates by overriding the virtual properties instead of passing
 * them in. The attribute builds the double variant from a unit name, so a property is written as a
 * plain number in that unit.
 */
using Cyravex.Shared.Units;
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
namespace Siemens.Dalrilin.CPD.Common.Serializing
{
    public class SubstituteJsonConverter<TOriginal, TSubstitute> : JsonConverter<TOriginal>
    {
        public virtual Func<TOriginal, TSubstitute> ToSubstitute { get; }
        public virtual Func<TSubstitute, TOriginal> ToOriginal { get; }
        public SubstituteJsonConverter(Func<TOriginal, TSubstitute> toSubstitute, Func<TSubstitute, TOriginal> toOriginal)
        {
            ToSubstitute = toSubstitute;
            ToOriginal = toOriginal;
        }
        /// <summary>
        /// Leaves both delegates null, so a subclass using it must override every delegate that
        /// Read or Write will invoke.
        /// </summary>
        protected SubstituteJsonConverter()
        {
        }
        public override bool CanConvert(Type typeToConvert)
        {
            // The substitute type is accepted only when a ToOriginal delegate exists, read through
            // the possibly overridden property.
            return typeof(TOriginal).IsAssignableFrom(typeToConvert) || (ToOriginal != null && typeof(TSubstitute).IsAssignableFrom(typeToConvert));
        }
        public override TOriginal Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var read = JsonSerializer.Deserialize<TSubstitute>(ref reader, options);
            return ToOriginal.Invoke(read);
        }
        public override void Write(Utf8JsonWriter writer, TOriginal value, JsonSerializerOptions options)
        {
            var toWrite = ToSubstitute.Invoke(value);
            JsonSerializer.Serialize(writer, toWrite, options);
        }
    }
    public class ValueWithUnitAsDoubleSystemTextJsonConverter : SubstituteJsonConverter<ValueWithUnit, double>
    {
        public Unit Unit { get; }
        /// <summary>
        /// Both delegates use the same Unit, parsed once in the constructor, so the number in JSON
        /// is always expressed in that unit.
        /// </summary>
        public override Func<double, ValueWithUnit> ToOriginal => substitute => substitute.As(Unit);
        public override Func<ValueWithUnit, double> ToSubstitute => original => original.GetDouble(Unit);
        public ValueWithUnitAsDoubleSystemTextJsonConverter(string unitString)
        {
            Unit = Unit.ParseName(unitString);
        }
    }
    public class ValueWithUnitAsStringSystemTextJsonConverter : SubstituteJsonConverter<ValueWithUnit, string>
    {
        /// <summary>
        /// There is no setter or initializer, so this stays null and CanConvert matches only
        /// ValueWithUnit types, not strings.
        /// </summary>
        public override Func<string, ValueWithUnit> ToOriginal { get; }
        /// <summary>
        /// Invariant culture keeps the number format independent of the user's locale, and the unit
        /// symbol is left out.
        /// </summary>
        public override Func<ValueWithUnit, string> ToSubstitute => original => original.AsString(CultureInfo.InvariantCulture, showSymbol: false);
        public ValueWithUnitAsStringSystemTextJsonConverter() : base() { }
    }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class ValueWithUnitAsDoubleJsonConverterAttribute : JsonConverterAttribute
    {
        public string UnitString { get; }
        public ValueWithUnitAsDoubleJsonConverterAttribute(string unitString)
        {
            UnitString = unitString;
        }
        public override JsonConverter CreateConverter(Type typeToConvert)
        {
            return new ValueWithUnitAsDoubleSystemTextJsonConverter(UnitString);
        }
    }
}
