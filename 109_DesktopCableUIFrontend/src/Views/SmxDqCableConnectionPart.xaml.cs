/*
 * Code-behind for a WPF user control that turns one selector, CableOverviewSmxVariant, into frame
 * settings, using the same variant-to-layout mapping as SmxDeviceView. A static change callback
 * resets background, height, margin and two flags, then applies per-variant overrides, and the
 * outputs are kept as dependency properties next to the SmxText label. The callback fires only
 * when the variant actually changes, so the registered defaults stay in effect until a non-Simple
 * value is assigned.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;

namespace Desktop.Cable.UI.Frontend.Views;

/// <summary>
/// Cable Overview SMx primitive
/// </summary>
public partial class SmxDqCableConnectionPart : UserControl
{
	public SmxDqCableConnectionPart()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Label text, defaulting to an empty string rather than null.
	/// </summary>
	public static readonly DependencyProperty SmxTextProperty = DependencyProperty.Register(
		nameof(SmxText), typeof(string), typeof(SmxDqCableConnectionPart), new PropertyMetadata(string.Empty));

	public string SmxText
	{
		get => (string)GetValue(SmxTextProperty);
		set => SetValue(SmxTextProperty, value);
	}

	/// <summary>
	/// Registered with the change callback; assigning the current value again does not rerun it.
	/// </summary>
	public static readonly DependencyProperty CableOverviewSmxVariantProperty = DependencyProperty.Register(
		nameof(CableOverviewSmxVariant), typeof(CableOverviewSmxVariant), typeof(SmxDqCableConnectionPart),
		new PropertyMetadata(CableOverviewSmxVariant.Simple, PropertyChangedCallback));

	public CableOverviewSmxVariant CableOverviewSmxVariant
	{
		get => (CableOverviewSmxVariant)GetValue(CableOverviewSmxVariantProperty);
		set => SetValue(CableOverviewSmxVariantProperty, value);
	}

	/// <summary>
	/// Works on view.CableOverviewSmxVariant, which already holds the new value. Branches are
	/// exclusive and checked in order: dual-slot, then dual-connection, then Sme12xTemperature; any
	/// other variant keeps the reset values.
	/// </summary>
	private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (d is SmxDqCableConnectionPart view)
		{
			var defaultSmxFrameHeight = 20d;
			var defaultSlimSmxFrameHeight = 20d;

			#region Default Values

			// Restores white background, both flags false, height 20 and zero margin before any
			// branch applies its overrides.
			view.SmxFrameBackground = new SolidColorBrush(Colors.White);
			view.HideDqPartCable = false;
			view.ShowDualSlotSmx = false;
			view.SmxFrameHeight = defaultSmxFrameHeight;
			view.SmxFrameMargin = new Thickness(0, 0, 0, 0); // left-top-right-bottom
			
			// Both candidate margins derive from this offset: 19 below for most dual-slot
			// variants, 19 above for Smc40Slot2.
			var defaultSmxFrameTopBottomMargin = 19;
			var defaultSmxFrameBottomMargin = new Thickness(0, 0, 0, defaultSmxFrameTopBottomMargin); // left-top-right-bottom
			var defaultSmxFrameTopMargin = new Thickness(0, defaultSmxFrameTopBottomMargin, 0, 0); // left-top-right-bottom

			#endregion

			if (view.CableOverviewSmxVariant.IsDualSlotSmx())
			{
				view.ShowDualSlotSmx = true;
				view.SmxFrameHeight = defaultSlimSmxFrameHeight;
				view.SmxFrameMargin = view.CableOverviewSmxVariant == CableOverviewSmxVariant.Smc40Slot2
					? defaultSmxFrameTopMargin
					: defaultSmxFrameBottomMargin;
				view.SmxFrameBackground = new SolidColorBrush(Colors.Gainsboro);
			}
			else if (view.CableOverviewSmxVariant.IsDualConnectionSmx())
			{
				// Taller 60-unit frame pulled up by a -35 top margin.
				view.SmxFrameHeight = 60;
				view.SmxFrameMargin = new Thickness(0, -35, 0, 0);
			}
			else if (view.CableOverviewSmxVariant == CableOverviewSmxVariant.Sme12xTemperature)
			{
				// Reassigns the offset to 5 so this variant's bottom margin is Thickness(0,0,0,5)
				// instead of 19.
				defaultSmxFrameTopBottomMargin = 5;
				defaultSmxFrameBottomMargin = new Thickness(0, 0, 0, defaultSmxFrameTopBottomMargin); // left-top-right-bottom

				view.ShowDualSlotSmx = true;
				view.SmxFrameHeight = defaultSlimSmxFrameHeight;
				view.SmxFrameMargin = defaultSmxFrameBottomMargin;
				view.SmxFrameBackground = new SolidColorBrush(Colors.Gainsboro);

				view.HideDqPartCable = true;
				// Writes the named element's Height directly, outside the dependency properties;
				// switching variants later leaves it at 25.
				view.DualSlotSmxFrame.Height = 25;
			}
		}
	}

	/// <summary>
	/// Registered default is Brushes.White; the callback replaces it with a new SolidColorBrush
	/// each time.
	/// </summary>
	public static readonly DependencyProperty SmxFrameBackgroundProperty = DependencyProperty.Register(
		nameof(SmxFrameBackground), typeof(Brush), typeof(SmxDqCableConnectionPart), new PropertyMetadata(Brushes.White));

	public Brush SmxFrameBackground
	{
		get => (Brush)GetValue(SmxFrameBackgroundProperty);
		set => SetValue(SmxFrameBackgroundProperty, value);
	}

	/// <summary>
	/// Nullable Thickness defaulting to Thickness(0); every callback path assigns a non-null value.
	/// </summary>
	public static readonly DependencyProperty SmxFrameMarginProperty = DependencyProperty.Register(
		nameof(SmxFrameMargin), typeof(Thickness?), typeof(SmxDqCableConnectionPart), new PropertyMetadata(new Thickness(0)));

	public Thickness? SmxFrameMargin
	{
		get => (Thickness?)GetValue(SmxFrameMarginProperty);
		set => SetValue(SmxFrameMarginProperty, value);
	}

	public static readonly DependencyProperty SmxFrameHeightProperty = DependencyProperty.Register(
		nameof(SmxFrameHeight), typeof(double), typeof(SmxDqCableConnectionPart), new PropertyMetadata(double.NaN));

	public double SmxFrameHeight
	{
		get => (double)GetValue(SmxFrameHeightProperty);
		set => SetValue(SmxFrameHeightProperty, value);
	}

	/// <summary>
	/// True only after Sme12xTemperature is selected.
	/// </summary>
	public static readonly DependencyProperty HideDqPartCableProperty = DependencyProperty.Register(
		nameof(HideDqPartCable), typeof(bool), typeof(SmxDqCableConnectionPart), new PropertyMetadata(default(bool)));

	public bool HideDqPartCable
	{
		get => (bool)GetValue(HideDqPartCableProperty);
		set => SetValue(HideDqPartCableProperty, value);
	}

	/// <summary>
	/// True for dual-slot variants and Sme12xTemperature.
	/// </summary>
	public static readonly DependencyProperty ShowDualSlotSmxProperty = DependencyProperty.Register(
		nameof(ShowDualSlotSmx), typeof(bool), typeof(SmxDqCableConnectionPart), new PropertyMetadata(default(bool)));

	public bool ShowDualSlotSmx
	{
		get => (bool)GetValue(ShowDualSlotSmxProperty);
		set => SetValue(ShowDualSlotSmxProperty, value);
	}
}
