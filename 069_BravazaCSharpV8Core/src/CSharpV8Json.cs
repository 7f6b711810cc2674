/*
 * Wraps System.Text.Json behind four shared, preconfigured option sets: two for writing
 * (PascalCase or camelCase names) and two for reading (exact or case-insensitive names). Each
 * direction has a Try variant and a throwing variant. The Try variants turn JsonException into a
 * fallback value. The throwing variants let it reach the caller. All reads turn null or empty
 * input into default before the serializer runs.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Bravaza.CSharpV8.Core.Converters;

namespace Bravaza.CSharpV8.Core;

public static class CSharpV8Json
{
    /// <summary>
    /// Only JsonException is caught, and it becomes the JSON literal "null", so the caller still
    /// gets parseable JSON text; other exception types propagate.
    /// </summary>
    public static string TrySerializeData<T>(T data)
    {
        try
        {
            return JsonSerializer.Serialize<T>(data, _serializerOptions);
        }
        catch (JsonException)
        {
            return "null";
        }
    }

    /// <summary>
    /// Same as TrySerializeData, but names follow camelCase, e.g. a property UserName is written as
    /// "userName".
    /// </summary>
    public static string TrySerializeDataCamelCase<T>(T data)
    {
        try
        {
            return JsonSerializer.Serialize<T>(data, _serializerOptionsCamelCase);
        }
        catch (JsonException)
        {
            return "null";
        }
    }

    /// <summary>
    /// Null or empty input returns default without calling the serializer (null for reference
    /// types, zero value for structs), so a caller cannot tell bad input from a JSON null.
    /// </summary>
    public static T? TryDeserializeData<T>(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            return default;
        }

        try
        {
            var result = JsonSerializer.Deserialize<T>(data, _deserializerOptions);
            return result;
        }
        catch (JsonException)
        {
            return default;
        }
    }

    /// <summary>
    /// Matches names ignoring case, so "username" or "USERNAME" both fill UserName.
    /// </summary>
    public static T? TryDeserializeDataCaseInsensitive<T>(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            return default;
        }

        try
        {
            var result = JsonSerializer.Deserialize<T>(data, _deserializerOptionsCaseInsensitive);
            return result;
        }
        catch (JsonException)
        {
            return default;
        }
    }

    /// <summary>
    /// Throwing counterparts: JsonException and any other serializer error reach the caller.
    /// </summary>
    public static string SerializeData<T>(T data)
    {
        return JsonSerializer.Serialize<T>(data, _serializerOptions);
    }

    public static string SerializeDataCamelCase<T>(T data)
    {
        return JsonSerializer.Serialize<T>(data, _serializerOptionsCamelCase);
    }

    /// <summary>
    /// The empty check stays here because Deserialize throws on an empty string rather than
    /// returning default.
    /// </summary>
    public static T? DeserializeData<T>(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            return default;
        }

        return JsonSerializer.Deserialize<T>(data, _deserializerOptions);
    }

    public static T? DeserializeDataCaseInsensitive<T>(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            return default;
        }

        return JsonSerializer.Deserialize<T>(data, _deserializerOptionsCaseInsensitive);
    }

    /// <summary>
    /// Static instances are reused on every call; System.Text.Json locks options after first use,
    /// so they must not be modified later. Null properties are omitted from the output.
    /// </summary>
    private static readonly JsonSerializerOptions _serializerOptions = new()
    {
        NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        MaxDepth = 1024,
        Converters =
        {
            new FloatConverter(),
            new DoubleConverter(),
            new NullableFloatConverter(),
            new NullableDoubleConverter(),
            new ByteArrayConverter()
        }
    };

    private static readonly JsonSerializerOptions _serializerOptionsCamelCase = new()
    {
        NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        MaxDepth = 1024,
        Converters =
        {
            new FloatConverter(),
            new DoubleConverter(),
            new NullableFloatConverter(),
            new NullableDoubleConverter(),
            new ByteArrayConverter()
        }
    };

    /// <summary>
    /// Only the read options register ObjectConverter, listed first; WhenWritingNull is left out
    /// since it affects writing only. Nesting deeper than 1024 raises JsonException.
    /// </summary>
    private static readonly JsonSerializerOptions _deserializerOptions = new()
    {
        NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
        MaxDepth = 1024,
        Converters =
        {
            new ObjectConverter(),
            new FloatConverter(),
            new DoubleConverter(),
            new NullableFloatConverter(),
            new NullableDoubleConverter(),
            new ByteArrayConverter()
        }
    };

    /// <summary>
    /// Identical to _deserializerOptions except for case-insensitive property matching.
    /// </summary>
    private static readonly JsonSerializerOptions _deserializerOptionsCaseInsensitive = new()
    {
        NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
        PropertyNameCaseInsensitive = true,
        MaxDepth = 1024,
        Converters =
        {
            new ObjectConverter(),
            new FloatConverter(),
            new DoubleConverter(),
            new NullableFloatConverter(),
            new NullableDoubleConverter(),
            new ByteArrayConverter()
        }
    };
}
