/*
 * Code-behind for a WPF user control whose layout comes entirely from its XAML, and which is
 * excluded from coverage measurement.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl.Views;

[ExcludeFromCodeCoverage]
public partial class FeederUlConfigureView : UserControl
{
    #region Constructor

    /// <summary>
    /// ctor
    /// </summary>
    public FeederUlConfigureView()
    {
        // Loads the XAML markup and binds its named elements, so it must run before they are used.
        InitializeComponent();
    }

    #endregion
}
