/*
 * A WPF user control for a table of load points. It exposes its data, five unit identifiers, two
 * input-mode flags and add and delete commands as dependency properties, so a parent view can bind
 * them and the control's markup can read them. No property registers a change callback, so new
 * values reach the control only through bindings; this class runs no code when they change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.Frontend.Common.Views;

/// <summary>
///     Interaction logic for LoadPointTable.xaml
/// </summary>
public partial class LoadPointTable : UserControl
{
    /// <summary>
    /// Typed as object, so any collection or value is accepted without a type check here. It
    /// defaults to null, and the second null means no change callback.
    /// </summary>
    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register("ItemsSource", typeof(object), typeof(LoadPointTable),
            new PropertyMetadata(null, null));

    /// <summary>
    /// Each registered name must match its CLR wrapper property exactly. XAML bindings look up the
    /// dependency property by that name, and a mismatch quietly breaks the binding. The same holds
    /// for the other four unit properties.
    /// </summary>
    public static readonly DependencyProperty LoadPointsBaseLoadPowerUnitProperty =
        DependencyProperty.Register("LoadPointsBaseLoadPowerUnit", typeof(UnitId), typeof(LoadPointTable),
            new PropertyMetadata(null));

    public static readonly DependencyProperty LoadPointsBaseLoadTorqueUnitProperty =
        DependencyProperty.Register("LoadPointsBaseLoadTorqueUnit", typeof(UnitId), typeof(LoadPointTable),
            new PropertyMetadata(null));

    public static readonly DependencyProperty LoadPointsOverloadPowerUnitProperty =
        DependencyProperty.Register("LoadPointsOverloadPowerUnit", typeof(UnitId), typeof(LoadPointTable),
            new PropertyMetadata(null));

    public static readonly DependencyProperty LoadPointsOverloadTorqueUnitProperty =
        DependencyProperty.Register("LoadPointsOverloadTorqueUnit", typeof(UnitId), typeof(LoadPointTable),
            new PropertyMetadata(null));

    public static readonly DependencyProperty LoadPointsLoadSpeedUnitProperty =
        DependencyProperty.Register("LoadPointsLoadSpeedUnit", typeof(UnitId), typeof(LoadPointTable),
            new PropertyMetadata(null));

    /// <summary>
    /// Defaults to false, which is a boxed bool, so the cast in the getter never unboxes null.
    /// </summary>
    public static readonly DependencyProperty InputAsPowerProperty =
        DependencyProperty.Register("InputAsPower", typeof(bool), typeof(LoadPointTable), new PropertyMetadata(false));

    public static readonly DependencyProperty InputAsTorqueProperty =
        DependencyProperty.Register("InputAsTorque", typeof(bool), typeof(LoadPointTable), new PropertyMetadata(false));

    /// <summary>
    /// Both commands default to null with no callback. Nothing in this class executes them;
    /// whatever the bindings supply is invoked as is.
    /// </summary>
    public static readonly DependencyProperty AddLoadPointCommandProperty =
        DependencyProperty.Register("AddLoadPointCommand", typeof(ICommand), typeof(LoadPointTable),
            new PropertyMetadata(null, null));

    public static readonly DependencyProperty DeleteLoadPointCommandProperty =
        DependencyProperty.Register("DeleteLoadPointCommand", typeof(ICommand), typeof(LoadPointTable),
            new PropertyMetadata(null, null));

    public LoadPointTable()
    {
        // This loads the compiled XAML for the control, so it must run before any named child
        // element is used.
        InitializeComponent();
    }

    public object ItemsSource
    {
        // WPF bindings and styles call GetValue and SetValue directly rather than going through
        // this wrapper. Any logic added to these accessors would therefore be skipped for bound
        // values.
        get => GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public UnitId LoadPointsBaseLoadPowerUnit
    {
        get => (UnitId)GetValue(LoadPointsBaseLoadPowerUnitProperty);
        set => SetValue(LoadPointsBaseLoadPowerUnitProperty, value);
    }

    public UnitId LoadPointsBaseLoadTorqueUnit
    {
        get => (UnitId)GetValue(LoadPointsBaseLoadTorqueUnitProperty);
        set => SetValue(LoadPointsBaseLoadTorqueUnitProperty, value);
    }

    public UnitId LoadPointsOverloadPowerUnit
    {
        get => (UnitId)GetValue(LoadPointsOverloadPowerUnitProperty);
        set => SetValue(LoadPointsOverloadPowerUnitProperty, value);
    }

    public UnitId LoadPointsOverloadTorqueUnit
    {
        get => (UnitId)GetValue(LoadPointsOverloadTorqueUnitProperty);
        set => SetValue(LoadPointsOverloadTorqueUnitProperty, value);
    }

    public UnitId LoadPointsLoadSpeedUnit
    {
        get => (UnitId)GetValue(LoadPointsLoadSpeedUnitProperty);
        set => SetValue(LoadPointsLoadSpeedUnitProperty, value);
    }

    public bool InputAsPower
    {
        // The cast is safe only while values stay bool. SetValue rejects values of any other type,
        // so the cast cannot fail.
        get => (bool)GetValue(InputAsPowerProperty);
        set => SetValue(InputAsPowerProperty, value);
    }

    public bool InputAsTorque
    {
        get => (bool)GetValue(InputAsTorqueProperty);
        set => SetValue(InputAsTorqueProperty, value);
    }

    public ICommand AddLoadPointCommand
    {
        get => (ICommand)GetValue(AddLoadPointCommandProperty);
        set => SetValue(AddLoadPointCommandProperty, value);
    }

    public ICommand DeleteLoadPointCommand
    {
        get => (ICommand)GetValue(DeleteLoadPointCommandProperty);
        set => SetValue(DeleteLoadPointCommandProperty, value);
    }
}
