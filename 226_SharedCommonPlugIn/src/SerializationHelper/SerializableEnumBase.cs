/*
 * Stores an enum value as its name string, so it can be serialized and later parsed back into any
 * enum type.
 */
using System;
using System.Diagnostics;

namespace Shared.Common.PlugIn.SerializationHelper;


[DebuggerDisplay("{" + nameof(EnumStr) + "}")]
public sealed record SerializableEnumBase
{
    private readonly string enumStr;
    public string EnumStr { get { return enumStr; } }

    private SerializableEnumBase(string enumStr)
    {
        this.enumStr = enumStr;
    }

    public SerializableEnumBase(Enum type)
    {
        // A null enum becomes an empty string, which As cannot parse, so it returns null.
        enumStr = type?.ToString() ?? string.Empty;
    }

    public T? As<T>() where T : struct
    {
        if (!typeof(T).IsEnum) throw new ArgumentException("T must be an enumerated type");

        // A failed parse returns null rather than throwing.
        if (Enum.TryParse<T>(EnumStr, out T result))
            return result;

        return null;
    }

    /// <summary>
    /// Any string is accepted here; it is only checked when As parses it.
    /// </summary>
    public static SerializableEnumBase FromString(string enumStr) => new SerializableEnumBase(enumStr);
}
