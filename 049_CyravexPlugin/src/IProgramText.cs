using System.ComponentModel;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Describes the text of the snackbar and how it is represented on the UI.
/// The official view is frequency-converter-info-snackbar-view.component.ts in the Cyravex foldermodul.
/// If there should be a new label, new colors, or a new margin, the following files must be adjusted:
///     frequency-converter-info-snackbar-view.component.ts (view for the snackbar)
///     frequency-converter-snackbar-programtext-label.component.ts (representation of the text of the snackbar)
///     frequency-converter-snackbar-programtext-margin.component.ts (representation of the text of the snackbar)
///     program-text.component.ts (how the text is stored)
///     program-text-type.enum.ts (enum for the labels)
/// </summary>
[PublicAPI]
public interface IProgramText : INotifyPropertyChanged
{
    /// <summary>
    /// How to represent the text on the UI. Margin distinguishes that the normal text-margin should not be used. Label that the custom label should be used. None that it's just a normal text.
    /// If a new effect should be added, the interface frequency-converter-snackbar-programtext-state.ts in CyravexFrequencyConverter and the enum program-text-type.enum.ts in Global must be adjusted.
    /// </summary>
    ProgramTextEffect Effect { get; }

    /// <summary>
    /// Text to be displayed in the snackbar.
    /// </summary>
    string Text { get; }
}
