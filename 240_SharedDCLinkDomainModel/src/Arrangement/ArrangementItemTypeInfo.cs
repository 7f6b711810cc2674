/*
 * Describes what kind of item an arrangement entry is: a main type, a subtype held as any enum, a
 * series and a construction type. Clone and Equals cover all four properties. Because SubType is
 * typed as System.Enum, JSON cannot restore it on its own. A nested converter therefore stores the
 * enum's assembly-qualified type name next to its value and resolves both when reading.
 */
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.Enums;
using Type = System.Type;

namespace Shared.DCLink.DomainModel.Arrangement;

using SeriesType = Shared.Common.DomainModel.Commons.Enums.SeriesType;
using TypeOfConstruction = Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction;

public sealed class ArrangementItemTypeInfo : ICloneable<ArrangementItemTypeInfo>,
    IEquatable<ArrangementItemTypeInfo>
{
    public ArrangementItemType MainType { get; set; }

    /// <summary>
    /// Without this converter the serializer could not tell which concrete enum type to create on
    /// read.
    /// </summary>
    [JsonConverter(typeof(SubTypeJsonConverter))]
    public Enum? SubType { get; set; }

    public SeriesType? SeriesType { get; set; }
    public TypeOfConstruction TypeOfConstruction { get; set; }

    public ArrangementItemTypeInfo Clone()
    {
        return new ArrangementItemTypeInfo
        {
            MainType = this.MainType,
            SubType = this.SubType,
            SeriesType = this.SeriesType,
            TypeOfConstruction = this.TypeOfConstruction
        };
    }


    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return Equals(obj as ArrangementItemTypeInfo);
    }

    public bool Equals(ArrangementItemTypeInfo? other)
    {
        return other is not null
               && this.MainType == other.MainType
               && EqualityComparer<Enum?>.Default.Equals(this.SubType, other.SubType)
               && this.SeriesType == other.SeriesType
               && this.TypeOfConstruction == other.TypeOfConstruction;
    }

    /// <summary>
    /// Leaves TypeOfConstruction out. Instances that are equal still get equal hashes, because they
    /// agree on these three.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(this.MainType, this.SubType, this.SeriesType);
    }

    /// <summary>
    /// Stores a SubType as one string, "typeName;value". Reading turns back into null any input it
    /// cannot resolve.
    /// </summary>
    private sealed class SubTypeJsonConverter : JsonConverter<Enum>
    {
        public override Enum? ReadJson(JsonReader reader, Type objectType, Enum? existingValue, bool hasExistingValue,
            JsonSerializer serializer)
        {
            // Assembly-qualified type names contain commas but no semicolons, so a well-formed
            // value splits into exactly two parts. Any other count, or a token that is not a
            // string, yields null.
            var value = (reader.Value as string)?.Split(';');
            if (value is not { Length: 2 })
            {
                return null;
            }

            // Type.GetType returns null when the type cannot be resolved from the stored name;
            // that case is mapped to a null SubType.
            var type = Type.GetType(value[0]);
            if (type is null)
            {
                return null;
            }

            // A member name that the resolved enum type does not define makes TryParse fail, and
            // the result is null.
            var enumValue = Enum.TryParse(type, value[1], out var subType);
            if (!enumValue)
            {
                return null;
            }

            return subType as Enum;
        }

        public override void WriteJson(JsonWriter writer, Enum? value, JsonSerializer serializer)
        {
            // The enum's ToString normally writes the member name, which is what ReadJson parses
            // back. A null value gives just ";".
            var writeValue = $"{value?.GetType().AssemblyQualifiedName};{value}";
            writer.WriteValue(writeValue);
        }
    }
}
