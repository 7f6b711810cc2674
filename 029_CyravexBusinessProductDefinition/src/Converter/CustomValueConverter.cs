/*
 * Turns incoming objects into Value instances: null stays null, an object whose exact type is
 * List<OptionValue> is wrapped, an existing Value is returned unchanged, and anything else is
 * wrapped from its ToString text.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.ComponentModel;

namespace Cyravex.Business.ProductDefinition.Converter
{
    public class CustomValueConverter : TypeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
            {
                return null;
            }

            if (value.GetType() == typeof(List<OptionValue>))
            {
                return new Value(value as List<OptionValue>);
            }

            if (value is Value value1)
            {
                return value1;
            }

            return new Value(value.ToString());
        }
    }
}
