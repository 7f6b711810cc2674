// IPrintDescriptionProvider: the print description source that PrintDescriptionProvider and NullDescriptionProvider implement (missing from the first commit).
using System.Globalization;

interface IPrintDescriptionProvider
{
    string GetDescription(CultureInfo culture);
}
