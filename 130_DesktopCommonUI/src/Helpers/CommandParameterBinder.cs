using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Desktop.Common.UI.Helpers
{
    /// <summary>
    /// Class for binding of a command parameter
    /// </summary>
    public static class CommandParameterBinder
    {
        /// <summary>
        /// Attached property holding the command parameter of a button.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(CommandParameterBinder), new PropertyMetadata(CommandParameterChanged));

        private static void CommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only buttons carry Command and CommandParameter; other elements are ignored.
            if (!(d is ButtonBase button))
            {
                return;
            }

            // The parameter is set before the command is re-assigned so CanExecute is evaluated
            // with the new value.
            button.CommandParameter = e.NewValue;

            // re-assign the command so that its state is re-evaluated with the new parameter
            ICommand command = button.Command;
            // Assigning the same command again would be no change; clearing it first forces the
            // button to re-query CanExecute.
            button.Command = null;
            button.Command = command;
        }

        /// <summary>
        /// Get command parameter
        /// </summary>
        /// <param name="target">Button</param>
        /// <returns>CommandParameter</returns>
        public static object GetCommandParameter(ButtonBase target)
        {
            return target.GetValue(CommandParameterProperty);
        }

        /// <summary>
        /// Set command parameter
        /// </summary>
        /// <param name="target">Button</param>
        /// <param name="value">CommandParameter</param>
        public static void SetCommandParameter(ButtonBase target, object value)
        {
            target.SetValue(CommandParameterProperty, value);
        }
    }
}
