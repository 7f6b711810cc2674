using System.Windows;
using System.Windows.Input;

namespace Cyravex.Windows.Behaviors
{
    /// <summary>
    /// This behavior extends the UIElement class by "PreviewMouseMoveCommand". Typically, this will be used
    /// in a PreviewMouseMove-Event from an ItemsControl.
    /// 
    ///     <i:Interaction.Behaviors>
    ///         <behaviors:PreviewMouseMove Command="{Binding Path=Test}">
    ///             <behaviors:PreviewMouseMove.CommandParameter>
    ///                 <MultiBinding Converter="{StaticResource mouseDragEventArgsToParameterConverter}">
    ///                     <Binding ElementName="MyElementName" />
    ///                     <Binding ElementName="MyElementName" Path="SelectedItems" />
    ///                     <Binding Path="."  />
    ///                 </MultiBinding>
    ///             </behaviors:PreviewMouseMove.CommandParameter>
    ///         </behaviors:PreviewMouseMove>
    ///     </i:Interaction.Behaviors>
    /// </summary>
    public class PreviewMouseMove :
        AttachmentBehaviorBase<UIElement, PreviewMouseMoveBehavior, PreviewMouseMove>
    {
        /// <summary>
        /// This field must stay before the next two. Static fields initialize in text order, and
        /// Command and Parameter take this property as their argument.
        /// </summary>
        private static readonly DependencyProperty BehaviorProperty = Behavior();

        public static readonly DependencyProperty CommandProperty =
            Command(BehaviorProperty);

        public static readonly DependencyProperty CommandParameterProperty =
            Parameter(BehaviorProperty);

        /// <summary>
        /// The "as" cast returns null when the stored value is not an ICommand.
        /// </summary>
        public static ICommand GetCommand(UIElement element)
        {
            return element.GetValue(CommandProperty) as ICommand;
        }

        public static object GetCommandParameter(UIElement element)
        {
            return element.GetValue(CommandParameterProperty);
        }

        public static void SetCommand(UIElement element, ICommand command)
        {
            element.SetValue(CommandProperty, command);
        }

        /// <summary>
        /// The value set here is separate from the array that PreviewMouseMoveBehavior builds on
        /// each move.
        /// </summary>
        public static void SetCommandParameter(UIElement element, object parameter)
        {
            element.SetValue(CommandParameterProperty, parameter);
        }
    }
}
