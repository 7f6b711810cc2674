/*
 * Code-behind for a WPF user control defined by its XAML; it adds no logic and is excluded from
 * coverage measurement.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl.Views;

[ExcludeFromCodeCoverage]
public partial class FeederUlSoftStarterConfigureView : UserControl
{
    #region Constructor

    /// <summary>
    /// ctor
    /// </summary>
    public FeederUlSoftStarterConfigureView()
    {
        // Builds the visual tree from the XAML; any code touching named elements belongs after
        // this call.
        InitializeComponent();
    }

    #endregion
}
