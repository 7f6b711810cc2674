/*
 * Lookless display control whose template reads three settings. They are arrow visibility (visible
 * by default), a zoom factor (1.0 by default) and the visibility of the DcLink24V accessories
 * (collapsed by default). The static constructor makes WPF apply the default style keyed by this
 * type, so layout and drawing live in XAML and these properties only carry values for bindings.
 */
using System.Windows;
using System.Windows.Controls;
using Desktop.DCLink.UI.Frontend.Converters;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.DCLink.ApplicationServices.Helpers;

namespace Desktop.DCLink.UI.Frontend.Controls;

public class DisplayDcLinkDevices : Control
{
    public static readonly DependencyProperty ArrowsVisibilityProperty =
        DependencyProperty.Register(nameof(ArrowsVisibility), typeof(Visibility),
            typeof(DisplayDcLinkDevices), new PropertyMetadata(Visibility.Visible));

    /// <summary>
    /// The zoom factor has no coercion or validation callback, so any double, including zero or a
    /// negative value, reaches the template unchanged.
    /// </summary>
    public static readonly DependencyProperty ZoomLevelProperty = DependencyProperty
        .Register(nameof(ZoomLevel), typeof(double), typeof(DisplayDcLinkDevices), new PropertyMetadata(1.0));

    public static readonly DependencyProperty DcLink24VAccessoriesVisibilityProperty =
        DependencyProperty.Register(nameof(DcLink24VAccessoriesVisibility), typeof(Visibility),
            typeof(DisplayDcLinkDevices), new PropertyMetadata(Visibility.Collapsed));

    public Visibility ArrowsVisibility
    {
        get { return (Visibility)GetValue(ArrowsVisibilityProperty); }
        set { SetValue(ArrowsVisibilityProperty, value); }
    }

    public double ZoomLevel
    {
        get { return (double)GetValue(ZoomLevelProperty); }
        set { SetValue(ZoomLevelProperty, value); }
    }

    public Visibility DcLink24VAccessoriesVisibility
    {
        get { return (Visibility)GetValue(DcLink24VAccessoriesVisibilityProperty); }
        set { SetValue(DcLink24VAccessoriesVisibilityProperty, value); }
    }

    static DisplayDcLinkDevices()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(DisplayDcLinkDevices),
            new FrameworkPropertyMetadata(typeof(DisplayDcLinkDevices)));
    }
}
