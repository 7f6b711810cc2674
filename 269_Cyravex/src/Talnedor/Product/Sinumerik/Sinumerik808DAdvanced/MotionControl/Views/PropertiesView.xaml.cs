/*
 * Builds the view's XAML content and, on a mouse press, runs the read-more command of the bound
 * PropertiesViewModel.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.ViewModels;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Views;

/// <summary>
/// Interaction logic for PropertiesView.xaml
/// </summary>
public partial class PropertiesView
{
    /// <inheritdoc cref="PropertiesView" />
    public PropertiesView() => InitializeComponent();

    /// <summary>
    /// The cast requires DataContext to be a PropertiesViewModel; another type throws
    /// InvalidCastException, and null throws NullReferenceException.
    /// </summary>
    [SuppressMessage("IDisposableAnalyzers.Correctness", "IDISP004:Don't ignore created IDisposable")]
    private void ReadMore_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        => ((PropertiesViewModel) DataContext).ReadMoreCommand.Execute(null);
}
