// Root element of every popup view (XAML). The popup service places it in a presenter; the close button
// and a modal-closing request close it through its view model.
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Prism.Popup.Controls
{
    public class PopupControl : ContentControl
    {
        public static readonly DependencyProperty IsCloseButtonVisibleProperty = DependencyProperty.Register(
            nameof(IsCloseButtonVisible), typeof(bool), typeof(PopupControl), new PropertyMetadata(true));

        public static readonly DependencyProperty IsModalClosingProperty = DependencyProperty.Register(
            nameof(IsModalClosing), typeof(bool), typeof(PopupControl), new PropertyMetadata(false, OnIsModalClosingChanged));


        public bool IsCloseButtonVisible
        {
            get => (bool)GetValue(IsCloseButtonVisibleProperty);
            set => SetValue(IsCloseButtonVisibleProperty, value);
        }

        public bool IsModalClosing
        {
            get => (bool)GetValue(IsModalClosingProperty);
            set => SetValue(IsModalClosingProperty, value);
        }

        // Set by the popup service: closes this popup with the given state.
        internal Action<PopupCloseStates> CloseAction { get; set; }

        internal void Close()
        {
            if (DataContext is BasePopupViewModel viewModel && viewModel.CloseCommand.CanExecute())
            {
                viewModel.CloseCommand.Execute();
            }
            else
            {
                CloseAction?.Invoke(PopupCloseStates.Close);
            }
        }

        private static void OnIsModalClosingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                ((PopupControl)d).Close();
            }
        }

    }
}
