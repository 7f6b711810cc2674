/*
 * Shows or collapses C1DataGrid rows from their data item's IProvideVisibility.IsVisible. Setting
 * the DataGrid attached property moves the LoadingRow and UnloadingRow subscriptions from the old
 * grid to the new one. When a row loads, a PropertyChanged handler is created for its item, stored
 * on the row in VisibilityChangedEventHandler and subscribed, and the row's visibility is set at
 * once. Unloading detaches the stored handler. Later IsVisible changes find the row through the
 * grid and update it.
 */
using System.ComponentModel;
using System.Windows;
using C1.WPF.DataGrid;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.UI;

public class C1GridViewRowVisibilityBehavior
{
	public static readonly DependencyProperty VisibilityChangedEventHandlerProperty =
		DependencyProperty.RegisterAttached("VisibilityChangedEventHandler", typeof(PropertyChangedEventHandler),
			typeof(C1GridViewRowVisibilityBehavior),
			new PropertyMetadata(OnVisibilityChangedEventHandlerChanged));

	public static readonly DependencyProperty DataGridProperty = DependencyProperty.RegisterAttached("DataGrid",
		typeof(C1DataGrid), typeof(C1GridViewRowVisibilityBehavior),
		new PropertyMetadata(OnDataGridChanged));


	public static C1DataGrid GetDataGrid(DependencyObject obj) => (C1DataGrid)obj.GetValue(DataGridProperty);

	public static PropertyChangedEventHandler GetVisibilityChangedEventHandler(DependencyObject obj) =>
		(PropertyChangedEventHandler)obj.GetValue(VisibilityChangedEventHandlerProperty);

	private static void Grid_LoadingRow(object sender, C1.WPF.DataGrid.DataGridRowEventArgs e)
	{
		if (!(e.Row.DataItem is IProvideVisibility item))
			return;

		// Detaches the handler stored on this row from the item before replacing it, so reloading
		// the same item does not stack handlers.
		var currentHandler = GetVisibilityChangedEventHandler(e.Row);
		if (currentHandler != null)
			item.PropertyChanged -= currentHandler;

		// The closure reads e.Row.DataGrid each time the event fires, not when the handler is
		// created.
		PropertyChangedEventHandler newHandler = (obj, changedEventArgs) =>
			Item_PropertyChanged(obj, changedEventArgs, e.Row.DataGrid);
		SetVisibilityChangedEventHandler(e.Row, newHandler);
		item.PropertyChanged += newHandler;
		// Applies the current value now, because PropertyChanged only reports later changes.
		UpdateRowVisibility(e.Row, item);
	}

	private static void Grid_UnloadingRow(object sender, C1.WPF.DataGrid.DataGridRowEventArgs e)
	{
		if (!(e.Row.DataItem is IProvideVisibility item))
			return;

		// The handler stays stored on the row, and the next LoadingRow detaches it again before
		// storing a new one.
		var currentHandler = GetVisibilityChangedEventHandler(e.Row);
		if (currentHandler != null)
			item.PropertyChanged -= currentHandler;
	}

	private static void Item_PropertyChanged(object sender, PropertyChangedEventArgs e, C1DataGrid dataGrid)
	{
		// Changes to any other property are ignored.
		if (e.PropertyName != nameof(IProvideVisibility.IsVisible))
			return;

		// Looks the row up by data item; if the item has no row in the grid, nothing is updated.
		var row = dataGrid.Rows[sender];
		if (row == null)
			return;

		if (!(sender is IProvideVisibility visbilityProvider))
			return;

		UpdateRowVisibility(row, visbilityProvider);
	}

	private static void OnDataGridChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
	{
		// Unhooking the old grid first keeps rows of a replaced grid from still being handled
		// here.
		if (e.OldValue is C1DataGrid oldDataGrid)
		{
			oldDataGrid.LoadingRow   -= Grid_LoadingRow;
			oldDataGrid.UnloadingRow -= Grid_UnloadingRow;
		}

		if (e.NewValue is C1DataGrid newDataGrid)
		{
			newDataGrid.LoadingRow   += Grid_LoadingRow;
			newDataGrid.UnloadingRow += Grid_UnloadingRow;
		}
	}

	/// <summary>
	/// Nothing happens on change. The property only stores the handler that LoadingRow and
	/// UnloadingRow read.
	/// </summary>
	private static void OnVisibilityChangedEventHandlerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
	}

	public static void SetDataGrid(DependencyObject obj, C1DataGrid value) => obj.SetValue(DataGridProperty, value);

	public static void SetVisibilityChangedEventHandler(DependencyObject obj, PropertyChangedEventHandler value) =>
		obj.SetValue(VisibilityChangedEventHandlerProperty, value);

	private static void UpdateRowVisibility(DataGridRow row, IProvideVisibility visbilityProvider) =>
		row.Visibility = visbilityProvider.IsVisible ? Visibility.Visible : Visibility.Collapsed;
}
