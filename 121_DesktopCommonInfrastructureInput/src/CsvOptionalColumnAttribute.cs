/*
 * Marks a property whose column may be missing or left empty.
 */
using System;

namespace Desktop.Common.Infrastructure.Inputformats.Csv
{
    [AttributeUsage(AttributeTargets.Property)]
    public class CsvOptionalColumnAttribute : Attribute
    {
    }
}
