/*
 * Maps a value's CLR type to its XML Schema type name: 5 gives xs:int, while a long or a double
 * throws.
 */
using System;

namespace Cyravex.Aml.Apc.Common.Extensions;

internal static class ObjectExtensions
{
    public static string GetAttributeDataType(this object value)
    {
        return value switch
        {
            string => "xs:string",
            bool => "xs:boolean",
            int => "xs:int",
            DateTime => "xs:dateTime",
            _ => throw new Exception($"Type for value {value} with type {value.GetType()} is not supported."),
        };
    }
}
