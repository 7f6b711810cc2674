/*
 * Shows a set of groupings and keeps a selected item and a selected index in step, showing the
 * entries either in a list box or in a header combo box depending on whether every text fits.
 * Setting Groupings decides the control's own visibility and preselects an item. The SelectedItem
 * and SelectedIndex change callbacks each update the other property, and a shared synchronization
 * check ends this back-and-forth once both agree. Size and Loaded events rerun the fit test, which
 * compares each rendered text block with its parent.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Windows;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Controls;

/// <summary>
///     Interaktionslogik für CatalogGrouping.xaml
/// </summary>
public partial class CatalogGrouping : UserControl
{
	public static readonly DependencyProperty ItemsFitInRowsProperty = DependencyProperty.Register(
		nameof(ItemsFitInRows), typeof(bool), typeof(CatalogGrouping), new PropertyMetadata(true));

	public static readonly DependencyProperty GroupingsProperty =
		DependencyProperty.Register(nameof(Groupings), typeof(IEnumerable), typeof(CatalogGrouping),
			new PropertyMetadata(null, OnGroupingsPropertyChanged));

	public static readonly DependencyProperty SelectedIndexProperty =
		DependencyProperty.Register(nameof(SelectedIndex), typeof(int), typeof(CatalogGrouping),
			new FrameworkPropertyMetadata(-1,
				FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				OnSelectedIndexChanged));

	public static readonly DependencyProperty
		SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(CatalogGrouping),
			new PropertyMetadata(null, OnSelectedItemChanged));

	public static readonly DependencyProperty
		MaxRowCountProperty = DependencyProperty.Register(nameof(MaxRowCount), typeof(int), typeof(CatalogGrouping),
			new PropertyMetadata(1));
	/// <summary>
	/// Marks "no selection" and matches the default value of SelectedIndexProperty.
	/// </summary>
	private const int NoneSelectedIndex = -1;

	public CatalogGrouping()
	{
		InitializeComponent();
		SizeChanged += OnSizeChanged;
		// The fit check runs when the list box loads and again whenever its size changes, because
		// the text sizes it measures are only known after layout.
		ListBox_GroupingArea.RegistControlEvent(SizeChangedEvent, UpdateGroupingAreaVisibility, true);
		ListBox_GroupingArea.RegistControlEvent(LoadedEvent, UpdateGroupingAreaVisibility, true);
	}

	public IEnumerable Groupings
	{
		get => (IEnumerable)GetValue(GroupingsProperty);
		set => SetValue(GroupingsProperty, value);
	}

	public bool ItemsFitInRows
	{
		get => (bool)GetValue(ItemsFitInRowsProperty);
		set => SetValue(ItemsFitInRowsProperty, value);
	}

	public int MaxRowCount
	{
		get => (int)GetValue(MaxRowCountProperty);
		set => SetValue(MaxRowCountProperty, value);
	}

	[Bindable(true)]
	public int SelectedIndex
	{
		get => (int)GetValue(SelectedIndexProperty);
		set => SetValue(SelectedIndexProperty, value);
	}

	public object SelectedItem
	{
		get => GetValue(SelectedItemProperty);
		set => SetValue(SelectedItemProperty, value);
	}

	private void ChangeSelectedIndex()
	{
		if (IsSelectedItemAndSelectedIndexSynchronized())
		{
			return;
		}

		// With an item but no groupings, no index can be worked out, so SelectedIndex is left
		// unchanged.
		if (SelectedItem != null && Groupings == null)
		{
			return;
		}

		// IndexOf gives -1 for an item not in Groupings. The synchronization check then counts
		// that pair as in step, so the item stays set while the index reads -1.
		SelectedIndex = SelectedItem == null ? NoneSelectedIndex : Groupings.Cast<object>().ToList().IndexOf(SelectedItem);
	}

	private void ChangeSelectedItem()
	{
		if (IsSelectedItemAndSelectedIndexSynchronized())
		{
			return;
		}

		// using the if to avoid a synchronisation exceptions
		if (SelectedIndex == NoneSelectedIndex)
		{
			SelectedItem = null;
			return;
		}

		if (Groupings == null)
		{
			return;
		}

		var items = Groupings.Cast<object>().ToList();
		// SelectedIndex must lie within the list's range at this point, since it indexes the list
		// directly.
		SelectedItem = items[SelectedIndex];
	}

	/// <summary>
	/// Returns true when both are empty, or when SelectedItem's position in Groupings equals
	/// SelectedIndex. Example: with Groupings [A, B], setting SelectedItem to B sets the index to
	/// 1, and the resulting ChangeSelectedItem finds B at 1 and stops.
	/// </summary>
	private bool IsSelectedItemAndSelectedIndexSynchronized()
	{
		if (SelectedItem == null && SelectedIndex == NoneSelectedIndex)
		{
			return true;
		}

		// Without groupings, a non-empty item/index pair cannot be checked, so it is treated as
		// out of step.
		if (Groupings == null)
		{
			return false;
		}

		return Groupings.Cast<object>().ToList().IndexOf(SelectedItem) == SelectedIndex;
	}

	private static void OnGroupingsPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
	{
		var thisControl = (CatalogGrouping)depObject;

		var groupingAreaVisibility = Visibility.Collapsed;

		// Only an IEnumerable<object> is counted and preselected from. Any other value, including
		// null, leaves the control collapsed.
		if (args.NewValue is IEnumerable<object> enumerable)
		{
			if (enumerable.Count() > 1)
			{
				groupingAreaVisibility = Visibility.Visible;
			}

			thisControl.SetOptionalPreSelection(enumerable);
		}

		// The whole control is visible only when there are at least two entries.
		thisControl.Visibility = groupingAreaVisibility;
	}

	private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((CatalogGrouping)d).ChangeSelectedItem();
	}

	private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((CatalogGrouping)d).ChangeSelectedIndex();
	}

	private void OnSizeChanged(object sender, SizeChangedEventArgs e)
	{
		// While the combo box is in use, the height is held at MinHeight; otherwise it is
		// unbounded.
		MaxHeight = ShouldUseComboBox() ? MinHeight : double.PositiveInfinity;
	}

	private void SetOptionalPreSelection(IEnumerable groupings)
	{
		var catalogItems = groupings.OfType<CatalogItemViewModel>().ToList();
		// Prefers the first view model flagged IsPreSelect, then the first CatalogItemViewModel.
		// When there is neither, null clears the selection.
		var preselection = (from CatalogItemViewModel vm in catalogItems where vm.IsPreSelect select vm)
			.FirstOrDefault();

		SelectedItem = preselection ?? catalogItems.FirstOrDefault();
	}

	private bool ShouldUseComboBox()
	{
		if (!ItemsFitInRows)
		{
			return true;
		}

		// A single text block that is wider or taller than its parent is enough to switch to the
		// combo box. Text blocks without a parent are skipped.
		foreach (var textBlock in DependencyObjectHelper.FindChildren<TextBlock>(ListBox_GroupingArea))
		{
			var textSize = textBlock.RenderSize;

			var textBlockParent = DependencyObjectHelper.TryFindParent<FrameworkElement>(textBlock);

			var parentSize = textBlockParent?.RenderSize;

			if (parentSize.HasValue && (parentSize.Value.Width < textSize.Width || parentSize.Value.Height < textSize.Height))
			{
				return true;
			}
		}

		return false;
	}

	// We always draw the combobox until we're sure that all items fit
	private void UpdateGroupingAreaVisibility()
	{
		var shouldUseComboBox = ShouldUseComboBox();

		// The two controls are swapped with Hidden rather than Collapsed, so the list box keeps
		// its place in layout.
		ListBox_GroupingArea.Visibility = shouldUseComboBox ? Visibility.Hidden : Visibility.Visible;
		HeaderComboBox_GroupingArea.Visibility = shouldUseComboBox ? Visibility.Visible : Visibility.Hidden;
	}
}
