/*
 * Attached behavior that gives C1 grid row presenters a right-click command. Setting
 * RightClickCommand on a DataGridRowPresenter hooks its Loaded event. On each load, the
 * presenter's right-click mouse bindings are replaced by one that runs the command with the row's
 * data item as its parameter.
 */
using System.Windows;
using System.Windows.Input;
using C1.WPF.DataGrid;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.UI;

public class C1GridViewRowRightClickBehavior
{
	public static readonly DependencyProperty RightClickCommandProperty =
		DependencyProperty.RegisterAttached("RightClickCommand", typeof(ICommand),
			typeof(C1GridViewRowRightClickBehavior),
			new PropertyMetadata(OnRightClickCommandFired));

	public static ICommand GetRightClickCommand(DependencyObject obj) => (ICommand)obj.GetValue(RightClickCommandProperty);

	private static void OnGridViewRowLoaded(object sender, RoutedEventArgs e)
	{
		if (!(sender is DataGridRowPresenter gridViewRow) || gridViewRow.Row == null)
			return;

		var rightClickCommand = (ICommand)gridViewRow.GetValue(RightClickCommandProperty);
		// The data item is read at load time, so the parameter follows whatever item the row holds
		// when Loaded fires.
		var rowItem = gridViewRow.Row.DataItem;

		var mouseBinding = new MouseBinding { Command = rightClickCommand, CommandParameter = rowItem, MouseAction = MouseAction.RightClick };
		// Walks backward so RemoveAt does not shift indexes still to be visited. Clearing old
		// right-click bindings first leaves exactly one after each load.
		for (var i = gridViewRow.InputBindings.Count - 1; i >= 0; i--)
			if (gridViewRow.InputBindings[i] is MouseBinding { MouseAction: MouseAction.RightClick })
				gridViewRow.InputBindings.RemoveAt(i);
		gridViewRow.InputBindings.Add(mouseBinding);
	}

	private static void OnRightClickCommandFired(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (!(d is DataGridRowPresenter row))
			return;

		// Each change of the property adds another Loaded handler. The removal loop still keeps a
		// single right-click binding.
		row.Loaded += OnGridViewRowLoaded;
	}

	public static void SetRightClickCommand(DependencyObject obj, ICommand value) =>
		obj.SetValue(RightClickCommandProperty, value);
}
