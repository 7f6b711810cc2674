/*
 * Adds a bindable HasError flag to the library icon presenter, false by default. Nothing here
 * reads it, so only styles or bindings react to it.
 */
using System.Windows;
using Cyravex.Base.Ui.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls;

public class StatusIconPresenter : IconPresenter
{
    public static readonly DependencyProperty HasErrorProperty = DependencyProperty.Register(nameof(HasError),
        typeof(bool), typeof(StatusIconPresenter), new PropertyMetadata(false));

    public bool HasError
    {
        get => (bool)GetValue(HasErrorProperty);
        set => SetValue(HasErrorProperty, value);
    }
}
