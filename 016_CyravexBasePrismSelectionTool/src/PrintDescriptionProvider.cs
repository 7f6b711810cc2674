/*
 * Supplies print descriptions: PrintDescriptionProvider looks up its fixed text id through the
 * plugin in the requested culture and returns null when there is no plugin, while
 * NullDescriptionProvider always returns null.
 */
using System.Globalization;
using Cyravex.Plugin;

class PrintDescriptionProvider : IPrintDescriptionProvider
{
    private readonly string _textId;
    private readonly TstPlugin _plugin;

    public PrintDescriptionProvider(string textId, TstPlugin plugin)
    {
        _textId = textId;
        _plugin = plugin;
    }

    public string GetDescription(CultureInfo culture)
    {
        return _plugin?.GetText(_textId, culture);
    }
}

class NullDescriptionProvider : IPrintDescriptionProvider
{
    public string GetDescription(CultureInfo culture)
    {
        return null;
    }
}
