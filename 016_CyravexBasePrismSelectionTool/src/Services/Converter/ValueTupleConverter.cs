/*
 * Turns text such as "(3, 5)" into a two-value ValueTuple by trimming the parentheses, splitting
 * on a comma followed by a space, and parsing each part with the default converter for its type.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Cyravex.Base.Prism.SelectionTool.Services.Converter
{
    public class ValueTupleConverter<T1, T2> : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Without a ", " separator the split yields one element, so reading content[1] throws.
            var content = Regex.Split(Convert.ToString(value).Trim('(').Trim(')'), ", ");

            var val1Converter = TypeDescriptor.GetConverter(typeof(T1));
            var val2Converter = TypeDescriptor.GetConverter(typeof(T2));

            // Parsing ignores the culture argument and uses the invariant culture, so "1.5" reads
            // as one and a half for a double.
            var val1 = (T1)val1Converter.ConvertFromInvariantString(content[0]);
            var val2 = (T2)val2Converter.ConvertFromInvariantString(content[1]);

            return new ValueTuple<T1, T2>(val1, val2);
        }
    }
}
