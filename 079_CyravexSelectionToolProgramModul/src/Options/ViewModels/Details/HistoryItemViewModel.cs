/*
 * Wraps one update history entry for display. It copies the version, bug fix text and feature
 * text, and formats the live release date once, using the short date pattern "d" of the locale's
 * current culture.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels.Details;

using Cyravex.Base.Locale;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.Windows.Prism;

internal class HistoryItemViewModel : ViewModelBase
{
    public HistoryItemViewModel(HistoryItem item, ILocaleAppComponent locale)
    {
        Version = item.Version;
        Date = item.LiveRelease.ToString("d", locale.CurrentCulture);
        Bugs = item.Bugfixes;
        Features = item.Features;
    }

    public string Bugs { get; }

    public string Date { get; }

    public string Features { get; }

    /// <summary>
    /// Text that is only whitespace counts as absent.
    /// </summary>
    public bool HasBugfixes => !string.IsNullOrWhiteSpace(Bugs);

    public bool HasFeatures => !string.IsNullOrWhiteSpace(Features);

    public string Version { get; }
}
