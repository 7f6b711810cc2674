/*
 * Marks a property with extra header names it may be matched to, compared ignoring case and
 * spaces.
 */
using System;

namespace Desktop.Common.Infrastructure.Inputformats.Csv
{
    [AttributeUsage(AttributeTargets.Property)]
    public class CsvColumnNameAttribute : Attribute
    {
        public CsvColumnNameAttribute(params string[] validNames)
        {
            Names = validNames;
        }

        public string[] Names { get; }
    }
}
