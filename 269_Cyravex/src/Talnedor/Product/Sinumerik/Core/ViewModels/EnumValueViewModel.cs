/*
 * Abstract base whose subclasses supply the text for one enum value.
 */
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

internal abstract class EnumValueViewModel : ViewModelBase
{
    public abstract string Label { get; }
}
