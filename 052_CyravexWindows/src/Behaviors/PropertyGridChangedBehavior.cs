/*
 * Forwards a PropertyGrid's ChangeProperties and PreviewChangeProperties events to commands set as
 * attached properties. Each command property subscribes its static handler when it goes from null
 * to a value, and unsubscribes when it goes back to null. Swapping one command for another keeps
 * the single subscription, because the handler looks up the current command when the event fires.
 * Both handlers pass an empty object array and run the command only if CanExecute accepts it. The
 * CommandWithChangedParameter flag does not change that parameter; when the flag is true, each
 * raised event throws instead.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Cyravex.Windows.Controls.PropertyGrid;
using PropertyChangedEventArgs = Cyravex.Windows.Controls.PropertyGrid.PropertyChangedEventArgs;

namespace Cyravex.Windows.Behaviors
{
    public class PropertyGridChangedBehavior
    {
        /// <summary>
        /// Defaults to false. Setting it to true makes both handlers throw on every change event
        /// from the grid.
        /// </summary>
        public static readonly DependencyProperty CommandWithChangedParameterProperty =
            DependencyProperty.RegisterAttached("CommandWithChangedParameter", typeof(bool), typeof(PropertyGridChangedBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty ChangedCommandProperty =
            DependencyProperty.RegisterAttached("ChangedCommand", typeof(ICommand), typeof(PropertyGridChangedBehavior), new PropertyMetadata(OnChangedCommandPropertyChanged));

        public static readonly DependencyProperty PreviewChangedCommandProperty =
            DependencyProperty.RegisterAttached("PreviewChangedCommand", typeof(ICommand), typeof(PropertyGridChangedBehavior), new PropertyMetadata(OnPreviewChangedCommandPropertyChanged));

        public static ICommand GetChangedCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(ChangedCommandProperty);
        }

        public static bool GetCommandWithChangedParameter(DependencyObject obj)
        {
            return (bool)obj.GetValue(CommandWithChangedParameterProperty);
        }

        public static ICommand GetPreviewChangedCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(PreviewChangedCommandProperty);
        }

        private static void OnChangedCommandPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var propertyGrid = dependencyObject as Cyravex.Windows.Controls.PropertyGrid.PropertyGrid;
            if (propertyGrid == null)
                return;

            // A change from one command to another matches neither branch, so the grid never holds
            // this handler twice. For example, null → A subscribes, A → B does nothing, and B →
            // null unsubscribes.
            if (args.NewValue != null && args.OldValue == null)
                propertyGrid.ChangeProperties += RaiseChangePropertiesCommand;
            else if (args.NewValue == null && args.OldValue != null)
                propertyGrid.ChangeProperties -= RaiseChangePropertiesCommand;
        }

        private static void OnPreviewChangedCommandPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var propertyGrid = dependencyObject as Cyravex.Windows.Controls.PropertyGrid.PropertyGrid;
            if (propertyGrid == null)
                return;

            // Same transition rule as for ChangedCommand, applied to the preview event.
            if (args.NewValue != null && args.OldValue == null)
                propertyGrid.PreviewChangeProperties += RaisePreviewChangePropertiesCommand;
            else if (args.NewValue == null && args.OldValue != null)
                propertyGrid.PreviewChangeProperties -= RaisePreviewChangePropertiesCommand;
        }

        private static void RaiseChangePropertiesCommand(object sender, PropertyChangedEventArgs e)
        {
            var propertyGrid = sender as Cyravex.Windows.Controls.PropertyGrid.PropertyGrid;
            if (propertyGrid == null)
                return;

            // The event arguments are not passed on; the command always receives this empty array.
            var parameter = new object[] {};
            // The flag is checked before the command is fetched, so the command never runs while
            // the flag is true. The exception propagates out of the grid's raising of the event.
            if (GetCommandWithChangedParameter(propertyGrid))
                throw new Exception("Changes of values \u200B\u200Bof a PropertyGrid can not be done with arguments via behavoir.");

            var command = GetChangedCommand(propertyGrid);

            if (command == null)
                return;

            if (command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        private static void RaisePreviewChangePropertiesCommand(object sender, PropertyChangedEventArgs e)
        {
            var propertyGrid = sender as Cyravex.Windows.Controls.PropertyGrid.PropertyGrid;
            if (propertyGrid == null)
                return;

            var parameter = new object[] {};
            // Same check as in RaiseChangePropertiesCommand, so the preview command is blocked by
            // the same flag.
            if (GetCommandWithChangedParameter(propertyGrid))
                throw new Exception("Changes of values \u200B\u200Bof a PropertyGrid can not be done with arguments via behavoir.");

            var command = GetPreviewChangedCommand(propertyGrid);
            if (command == null)
                return;

            if (command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        public static void SetChangedCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(ChangedCommandProperty, value);
        }

        public static void SetCommandWithChangedParameter(DependencyObject obj, bool value)
        {
            obj.SetValue(CommandWithChangedParameterProperty, value);
        }

        public static void SetPreviewChangedCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(PreviewChangedCommandProperty, value);
        }
    }
}
