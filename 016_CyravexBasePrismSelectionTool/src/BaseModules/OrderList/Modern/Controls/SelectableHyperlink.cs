/*
 * A text box used as a hyperlink: releasing the mouse runs Command with CommandParameter when
 * CanExecute allows it, while the user can still select and copy its text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Controls
{
	internal class SelectableHyperlink : TextBox
	{
		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command",
			typeof(ICommand), typeof(SelectableHyperlink), new PropertyMetadata(null));

		public object CommandParameter
		{
			get { return GetValue(CommandParameterProperty); }
			set { SetValue(CommandParameterProperty, value); }
		}
		public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter",
			typeof(object), typeof(SelectableHyperlink), new PropertyMetadata(null));

		/// <summary>
		/// Clearing the selection on focus loss lets the next plain click run the command instead
		/// of being blocked as a selection.
		/// </summary>
		protected override void OnLostFocus(RoutedEventArgs e)
		{
			base.OnLostFocus(e);
			if (SelectedText.Length > 0)
			{
				UnSelectedText();
			}
		}

		private void OnMouseReleased()
		{
			// this is the command that was assigned to this hyperlink
			if (Command == null) return;

			// A mouse-up that ends a drag selection must not trigger the link.
			if (SelectedText.Length > 0) return;

			// this is our command parameter you can pass
			var commandParameter = CommandParameter;

			if (Command.CanExecute(commandParameter))
				Command.Execute(commandParameter);
		}

		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			base.OnMouseUp(e);
			OnMouseReleased();
		}

		private void UnSelectedText()
		{
			// A zero-length selection at the start clears any highlighted text.
			Select(0, 0);
		}
	}
}
