/*
 * Pairs a value with its display text, and ToString returns that text so a plain list shows it.
 */
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Components;

/// <summary>An enum value with its translated text.</summary>
internal class EnumViewModel<T>
{
    public EnumViewModel(T value, string text)
    {
        Value = value;
        Text = text;
    }

    public T Value { get; }

    public string Text { get; }

    public override string ToString() => Text;
}
