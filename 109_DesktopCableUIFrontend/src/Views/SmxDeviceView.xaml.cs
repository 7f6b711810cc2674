/*
 * Code-behind for a WPF user control whose frame layout is derived from one selector,
 * CableOverviewSmxVariant. Assigning it runs a static callback that resets the frame background,
 * height, margin and two flags, then overrides some of them for the chosen variant. Because WPF
 * fires the callback only on a real value change, a view left at the default Simple variant keeps
 * the registered defaults rather than the callback's values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;

namespace Desktop.Cable.UI.Frontend.Views;

/// <summary>
/// Cable Overview SMx Device view.
/// </summary>
public partial class SmxDeviceView : UserControl
{
	public SmxDeviceView()
	{
		InitializeComponent();
	}

	public static readonly DependencyProperty SmxTextProperty = DependencyProperty.Register(
		nameof(SmxText), typeof(string), typeof(SmxDeviceView), new PropertyMetadata(string.Empty));

	public string SmxText
	{
		get => (string)GetValue(SmxTextProperty);
		set => SetValue(SmxTextProperty, value);
	}

	/// <summary>
	/// Default Simple never triggers PropertyChangedCallback by itself, so an unassigned view keeps
	/// SmxFrameHeight at NaN, not 20.
	/// </summary>
	public static readonly DependencyProperty CableOverviewSmxVariantProperty = DependencyProperty.Register(
		nameof(CableOverviewSmxVariant), typeof(CableOverviewSmxVariant), typeof(SmxDeviceView),
		new PropertyMetadata(CableOverviewSmxVariant.Simple, PropertyChangedCallback));

	public CableOverviewSmxVariant CableOverviewSmxVariant
	{
		get => (CableOverviewSmxVariant)GetValue(CableOverviewSmxVariantProperty);
		set => SetValue(CableOverviewSmxVariantProperty, value);
	}

	/// <summary>
	/// Reads the new value from view.CableOverviewSmxVariant instead of e. The dual-slot test runs
	/// first, so a variant passing both predicates gets the dual-slot layout.
	/// </summary>
	private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (d is SmxDeviceView view)
		{
			var defaultSmxFrameHeight = 20d;
			var defaultSlimSmxFrameHeight = 20d;

			#region Default Values

			// Resets the outputs first so values from a previously selected variant, such as the
			// Gainsboro background, don't carry over.
			view.SmxFrameBackground = new SolidColorBrush(Colors.White);
			view.HideDqPartCable = false;
			view.ShowDualSlotSmx = false;
			view.SmxFrameHeight = defaultSmxFrameHeight;
			view.SmxFrameMargin = new Thickness(0, 0, 0, 0); // left-top-right-bottom
			// One 19-unit offset builds both the bottom-only and the top-only margin.
			var defaultSmxFrameTopBottomMargin = 19;
			var defaultSmxFrameBottomMargin = new Thickness(0, 0, 0, defaultSmxFrameTopBottomMargin); // left-top-right-bottom
			var defaultSmxFrameTopMargin = new Thickness(0, defaultSmxFrameTopBottomMargin, 0, 0); // left-top-right-bottom

			#endregion

			if (view.CableOverviewSmxVariant.IsDualSlotSmx())
			{
				view.ShowDualSlotSmx = true;
				view.SmxFrameHeight = defaultSlimSmxFrameHeight;
				// Smc40Slot2 gets Thickness(0,19,0,0); other dual-slot variants get
				// Thickness(0,0,0,19).
				view.SmxFrameMargin = view.CableOverviewSmxVariant == CableOverviewSmxVariant.Smc40Slot2
					? defaultSmxFrameTopMargin
					: defaultSmxFrameBottomMargin;
				view.SmxFrameBackground = new SolidColorBrush(Colors.Gainsboro);
			}
			else if (view.CableOverviewSmxVariant.IsDualConnectionSmx())
			{
				// Height 60 with a top margin of -35 shifts the frame up by 35 units.
				view.SmxFrameHeight = 60;
				view.SmxFrameMargin = new Thickness(0, -35, 0, 0);
			}
			else if (view.CableOverviewSmxVariant == CableOverviewSmxVariant.Sme12xTemperature)
			{
				// Shrinks the offset to 5, so the bottom margin becomes Thickness(0,0,0,5).
				defaultSmxFrameTopBottomMargin = 5;
				defaultSmxFrameBottomMargin = new Thickness(0, 0, 0, defaultSmxFrameTopBottomMargin); // left-top-right-bottom

				view.ShowDualSlotSmx = true;
				view.SmxFrameHeight = defaultSlimSmxFrameHeight;
				view.SmxFrameMargin = defaultSmxFrameBottomMargin;
				view.SmxFrameBackground = new SolidColorBrush(Colors.Gainsboro);

				view.HideDqPartCable = true;
				// Sets the DualSlotSmxFrame element's Height directly; it is not among the values
				// reset above.
				view.DualSlotSmxFrame.Height = 25;
			}
		}
	}

	public static readonly DependencyProperty SmxFrameBackgroundProperty = DependencyProperty.Register(
		nameof(SmxFrameBackground), typeof(Brush), typeof(SmxDeviceView), new PropertyMetadata(Brushes.White));

	public Brush SmxFrameBackground
	{
		get => (Brush)GetValue(SmxFrameBackgroundProperty);
		set => SetValue(SmxFrameBackgroundProperty, value);
	}

	public static readonly DependencyProperty SmxFrameMarginProperty = DependencyProperty.Register(
		nameof(SmxFrameMargin), typeof(Thickness?), typeof(SmxDeviceView), new PropertyMetadata(new Thickness(0)));

	public Thickness? SmxFrameMargin
	{
		get => (Thickness?)GetValue(SmxFrameMarginProperty);
		set => SetValue(SmxFrameMarginProperty, value);
	}

	/// <summary>
	/// NaN means automatic sizing until the callback runs; afterwards it is 20, or 60 for
	/// dual-connection variants.
	/// </summary>
	public static readonly DependencyProperty SmxFrameHeightProperty = DependencyProperty.Register(
		nameof(SmxFrameHeight), typeof(double), typeof(SmxDeviceView), new PropertyMetadata(double.NaN));

	public double SmxFrameHeight
	{
		get => (double)GetValue(SmxFrameHeightProperty);
		set => SetValue(SmxFrameHeightProperty, value);
	}

	public static readonly DependencyProperty HideDqPartCableProperty = DependencyProperty.Register(
		nameof(HideDqPartCable), typeof(bool), typeof(SmxDeviceView), new PropertyMetadata(default(bool)));

	public bool HideDqPartCable
	{
		get => (bool)GetValue(HideDqPartCableProperty);
		set => SetValue(HideDqPartCableProperty, value);
	}

	public static readonly DependencyProperty ShowDualSlotSmxProperty = DependencyProperty.Register(
		nameof(ShowDualSlotSmx), typeof(bool), typeof(SmxDeviceView), new PropertyMetadata(default(bool)));

	public bool ShowDualSlotSmx
	{
		get => (bool)GetValue(ShowDualSlotSmxProperty);
		set => SetValue(ShowDualSlotSmxProperty, value);
	}

}
