/*
 * Turns an article number into its name or description through ArticleText. The number comes
 * either from a string value or from an IReadOnlyArticle's Mlfb. Used as a markup extension, it
 * hands out one shared instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common.Ui.Converters;

public class ArticleTextConverter : MarkupExtension, IValueConverter
{
    private static readonly ArticleTextConverter m_Instance = new();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        string mlfb = null;
        if (value is string stringValue)
        {
            mlfb = stringValue;
        }

        if (value is IReadOnlyArticle article)
        {
            mlfb = article.Mlfb;
        }

        if (mlfb != null)
        {
            var parameterString = parameter as string;
            var ares = new ArticleText(mlfb);
            string result = null;
            // A null parameter or "Name" selects the name and "Description" selects the
            // description. Any other parameter leaves result null, so null is returned.
            if (parameter == null || parameterString == "Name")
            {
                result = ares.Name;
            }

            if (parameterString == "Description")
            {
                result = ares.Description;
            }

            // Text equal to the article number itself counts as no text found, so the binding gets
            // null rather than the raw number.
            if (result != mlfb)
            {
                return result;
            }
        }

        return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return m_Instance;
    }
}
