/*
 * Reflection-based helpers for flag enums. IsSet tests whether every bit of one value is present
 * in another by dispatching on the enum's underlying integral type. The list and string helpers
 * walk the defined members of T, keep those that IsSet reports as contained in the input, and then
 * join or describe them. A zero mask passes the bit test for any input, so ValuesAsList can drop
 * the zero value from its result, while GetValues keeps it. GetValue maps the zero value to null
 * and any other value to its Int32 value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using SafetyFunctions = Shared.Common.DomainModel.Commons.Enums.SafetyFunctions;

namespace Shared.Common.Infrastructure.Commons.CommonUIPrinting;

public static class EnumHelpers
    {
    /// <summary>
    /// The operator &amp; cannot be applied to a generic T, so Box unboxes each enum as its
    /// underlying type and the test runs there. (a &amp; b) == b holds when all bits of flags are
    /// set in value: value 5 (101) with flags 4 (100) is true, with flags 2 it is false, and with
    /// flags 0 it is always true. A non-enum T or an unlisted underlying type throws
    /// ArgumentException.
    /// </summary>
    public static bool IsSet<T>(this T value, T flags) where T : struct, IConvertible
        {
        var type = typeof(T);
        if (!type.IsEnum)
            {
            throw new ArgumentException("The type parameter T must be an enum type.");
            }

        var numericType = Enum.GetUnderlyingType(type);

        if (numericType.Equals(typeof(int)))
            {
            return Box<int>(value, flags, delegate (int a, int b) { return (a & b) == b; });
            }

        if (numericType.Equals(typeof(sbyte)))
            {
            return Box<sbyte>(value, flags, delegate (sbyte a, sbyte b) { return (a & b) == b; });
            }

        if (numericType.Equals(typeof(byte)))
            {
            return Box<byte>(value, flags, delegate (byte a, byte b) { return (a & b) == b; });
            }

        if (numericType.Equals(typeof(short)))
            {
            return Box<short>(value, flags, delegate (short a, short b) { return (a & b) == b; });
            }

        if (numericType.Equals(typeof(ushort)))
            {
            return Box<ushort>(value, flags, delegate (ushort a, ushort b) { return (a & b) == b; });
            }

        if (numericType.Equals(typeof(uint)))
            {
            return Box<uint>(value, flags, delegate (uint a, uint b) { return (a & b) == b; });
            }

        if (numericType.Equals(typeof(long)))
            {
            return Box<long>(value, flags, delegate (long a, long b) { return (a & b) == b; });
            }

        if (numericType.Equals(typeof(ulong)))
            {
            return Box<ulong>(value, flags, delegate (ulong a, ulong b) { return (a & b) == b; });
            }

        if (numericType.Equals(typeof(char)))
            {
            return Box<char>(value, flags, delegate (char a, char b) { return (a & b) == b; });
            }

        throw new ArgumentException("Unknown enum underlying type " + numericType.Name + ".");
        }

    /// <summary>
    /// Unboxes both arguments directly to T, which the CLR allows for a boxed enum when T is its
    /// underlying type.
    /// </summary>
    private static bool Box<T>(object value, object flags, Func<T, T, bool> op)
        {
        return op((T)value, (T)flags);
        }

    /// <summary>
    /// Joins member names with the separator. For example, flags A and C set on the input give "A,
    /// C" with the default options.
    /// </summary>
    public static string ValuesAsString<T>(T item, bool noEmptyValue = true, string separator = ", ") where T : struct, IConvertible
        {
        if (!typeof(T).IsEnum)
            throw new ArgumentException("T must be an enumerated type");

        var result = ValuesAsList<T>(item, noEmptyValue);
        return string.Join(separator, result);
        }

    /// <summary>
    /// Each set member is mapped through GetDescription. The zero value is left out unless
    /// noEmptyValue is false.
    /// </summary>
    public static string ValuesAsStringWithDescription(this DomainModel.Commons.Enums.SafetyFunctions item, bool noEmptyValue = true, string separator = ", ")
        {
        var result = ValuesAsList<DomainModel.Commons.Enums.SafetyFunctions>(item, noEmptyValue);
        var resultWithDescription = new List<string>();

        foreach (var enumResult in result)
            {
            resultWithDescription.Add(enumResult.GetDescription());
            }

        return string.Join(separator, resultWithDescription);
        }
    
    public static List<T> ValuesAsList<T>(T item, bool noEmptyValue = true) where T : struct, IConvertible
        {
        List<T> result = new List<T>();
        if (!typeof(T).IsEnum)
            throw new ArgumentException("T must be an enumerated type");

        // Enum.GetValues lists only defined members. A combined member defined in T is therefore
        // included whenever all its bits are set, and bits in item that match no member are not
        // reported.
        var list = Enum.GetValues(typeof(T)).Cast<T>().ToArray();
        result = list.Where(m => item.IsSet(m)).ToList();

        // Removes the zero value of T from the result when it is present. An input of 0 therefore
        // gives an empty list here and an empty string from ValuesAsString.
        if (noEmptyValue)
            {
            T? emptyItem = list.FirstOrDefault(v => v.Equals(0));
            if (result.Count > 0 && emptyItem != null && result.Contains(emptyItem.Value))
                {
                _ = result.Remove(emptyItem.Value);
                }
            }

        return result;
        }

    public static List<T> GetValues<T>(T item) where T : struct, IConvertible
        {
        if (!typeof(T).IsEnum)
            {
            throw new ArgumentException("T must be an enumerated type");
            }

        // Same filter as ValuesAsList without removing zero, so a defined zero member is always in
        // the result.
        return Enum.GetValues(typeof(T)).Cast<T>().ToArray().Where(m => item.IsSet(m)).ToList();
        }

    /// <summary>
    /// Has no IsEnum check. An item equal to the zero value of T returns null; for example, a value
    /// of 3 returns 3.
    /// </summary>
    public static int? GetValue<T>(this T item) where T : struct, IConvertible
        {
        var list = Enum.GetValues(typeof(T)).Cast<T>().ToArray();
        var emptyItem = list.FirstOrDefault(v => v.Equals(0));
        if (item.Equals(emptyItem))
        {
            return null;
        }
        
        return item.ToInt32(System.Globalization.CultureInfo.InvariantCulture);
    }
    }
