// A text block that shows the translation of a text id (used for the configurators' error messages).
using System.Windows;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Common.Ui.Controls;

public class TranslatedTextControl : TextBlock
{
    public static readonly DependencyProperty TextIdProperty = DependencyProperty.Register(
        nameof(TextId), typeof(string), typeof(TranslatedTextControl),
        new PropertyMetadata(null, (d, e) => ((TranslatedTextControl)d).Text = e.NewValue is string id ? (TextProvider?.GetText(id) ?? TranslationSource.Instance[id]) : string.Empty));

    /// <summary>The plug-in's text provider (set by 089's plug-in at start); without one the texts come from TranslationSource.</summary>
    public static Siemens.Dalrilin.CPD.Common.ITextProvider TextProvider { get; set; }

    public string TextId
    {
        get => (string)GetValue(TextIdProperty);
        set => SetValue(TextIdProperty, value);
    }
}
