/*
 * One-way converter that localizes pairs of text ids. Each tuple in the bound sequence becomes a
 * new tuple holding the texts found for its two ids, in the same order. A null value or a missing
 * text component yields an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Base.Text;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.Text
{
    public class TextIdsInHyperLinksConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return Enumerable.Empty<Tuple<string, string>>();
            }

            ITextAppComponent textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            if (textAppComponent == null)
            {
                return Enumerable.Empty<Tuple<string, string>>();
            }

            // The direct cast requires the value to be a sequence of string tuples; any other type
            // throws InvalidCastException.
            var hyperLinkDescriptions = (IEnumerable<Tuple<string, string>>)value;
            var hyperLinkTexts = new List<Tuple<string, string>>();

            foreach (Tuple<string, string> tuple in hyperLinkDescriptions)
            {
                // Each of the two items is translated on its own, so a missing text affects only
                // that item.
                hyperLinkTexts.Add(new Tuple<string, string>(textAppComponent.GetText(tuple.Item1), textAppComponent.GetText(tuple.Item2)));
            }
            return hyperLinkTexts;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
