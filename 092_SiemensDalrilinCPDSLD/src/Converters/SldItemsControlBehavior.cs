/*
 * Behavior for an items control in the single-line diagram that, on a right mouse press, picks the
 * navigation header for the click and publishes the control as LoadFeederView. The separator
 * position and the two display names are inputs bound from outside. NavigateHeader and
 * LoadFeederView are outputs written by the handler. For the two user-load data contexts the
 * header is the electrical-load name. For a load group IEC context it is left unchanged. For any
 * other context the header depends on where the click lies relative to the separator.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Converters;

internal class SldItemsControlBehavior : Behavior<UIElement>
{
    /// <summary>
    /// Vertical offset of the separator in the control's coordinates. Clicks below it, plus a
    /// margin, count as the electrical-load area; clicks above count as the control-devices area.
    /// </summary>
    public static readonly DependencyProperty
        SeparatorPositionTopProperty =
            DependencyProperty.Register(nameof(SeparatorPositionTop), typeof(double),
                typeof(SldItemsControlBehavior));

    public double SeparatorPositionTop
    {
        get => (double)GetValue(SeparatorPositionTopProperty);
        set => SetValue(SeparatorPositionTopProperty, value);
    }

    public static readonly DependencyProperty NavigateHeaderProperty =
        DependencyProperty.Register(nameof(NavigateHeader),
            typeof(string),
            typeof(SldItemsControlBehavior), new PropertyMetadata(null));

    public  string NavigateHeader
    {
        get => (string)GetValue(NavigateHeaderProperty);
        set => SetValue(NavigateHeaderProperty, value);
    }

    public static readonly DependencyProperty ElectricalLoadDisplayNameProperty =
        DependencyProperty.Register(nameof(ElectricalLoadDisplayName),
            typeof(string),
            typeof(SldItemsControlBehavior), new PropertyMetadata(null));

    public  string ElectricalLoadDisplayName
    {
        get => (string)GetValue(ElectricalLoadDisplayNameProperty);
        set => SetValue(ElectricalLoadDisplayNameProperty, value);
    }

    public static readonly DependencyProperty ControlDevicesDisplayNameProperty =
        DependencyProperty.Register(nameof(ControlDevicesDisplayName),
            typeof(string),
            typeof(SldItemsControlBehavior), new PropertyMetadata(null));

    public  string ControlDevicesDisplayName
    {
        get => (string)GetValue(ControlDevicesDisplayNameProperty);
        set => SetValue(ControlDevicesDisplayNameProperty, value);
    }

    public static readonly DependencyProperty LoadFeederViewProperty =
        DependencyProperty.Register(nameof(LoadFeederView),
            typeof(UIElement),
            typeof(SldItemsControlBehavior));

    public UIElement LoadFeederView
    {
        get => (UIElement)GetValue(LoadFeederViewProperty);
        set => SetValue(LoadFeederViewProperty, value);
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        // Subscribed to the preview right-button press, so the handler runs as the button goes
        // down and before child elements see the event.
        AssociatedObject.PreviewMouseRightButtonDown += AssociatedObject_PreviewMouseRightButtonUp;
    }

    private void AssociatedObject_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
    {
        ItemsControl itemsControl = sender as ItemsControl;
        // When the sender is not an ItemsControl, itemsControl is null. Both type tests then fail
        // and the position-based branch below is taken.
        if (itemsControl?.DataContext is SingleLineDiagramUserLoadIecViewModel ||
            itemsControl?.DataContext is SingleLineDiagramUserLoadUlViewModel)
        {
            NavigateHeader = ElectricalLoadDisplayName;
        }
        else if(itemsControl?.DataContext is not SingleLineDiagramLoadGroupIecViewModel)
        {
            // The threshold is the separator plus a fifth of SeparationHeight. If
            // SeparatorPositionTop were 100 and SeparationHeight 20, the threshold is 104. A click
            // at Y 104 or more then shows the electrical-load name, and a click at Y 103 shows the
            // control-devices name.
            NavigateHeader = e.GetPosition(sender as IInputElement).Y >=
                             SeparatorPositionTop + SldConstants.SeparationHeight / 5
                ? ElectricalLoadDisplayName
                : ControlDevicesDisplayName;
        }

        // Assigned on every right press, whichever branch ran, including the load group case where
        // the header is not touched.
        LoadFeederView = AssociatedObject;
    }
}
