using System.Windows;
using System.Windows.Input;

namespace Cyravex.Windows.Behaviors
{
    /// <summary>
    /// This behavior extends the UIElement class by "PreviewMouseMoveCommand". Typically, this will be used
    /// in a PreviewMouseMove-Event from an ItemsControl.
    /// 
    ///     <i:Interaction.Behaviors>
    ///         <behaviors:PreviewMouseDrag Command="{Binding Path=Test}">
    ///             <behaviors:PreviewMouseDrag.CommandParameter>
    ///                 <MultiBinding Converter="{StaticResource mouseDragEventArgsToParameterConverter}">
    ///                     <Binding ElementName="MyElementName" />
    ///                     <Binding ElementName="MyElementName" Path="SelectedItems" />
    ///                     <Binding Path="."  />
    ///                 </MultiBinding>
    ///             </behaviors:PreviewMouseDrag.CommandParameter>
    ///         </behaviors:PreviewMouseDrag>
    ///     </i:Interaction.Behaviors>
    /// </summary>
    public class PreviewMouseDragBehavior : CommandBehaviorBase<UIElement>
    {
        /// <summary>
        /// Subscribes at construction, so the behavior exists only for an element that is passed
        /// in.
        /// </summary>
        public PreviewMouseDragBehavior(UIElement element)
            : base(element)
        {
            element.PreviewMouseMove += OnPreviewMouseMove;
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Only moves with the left button pressed count as a drag. Moves with no button or
            // another button are ignored.
            if ((e.Source == null) ||
                (e.LeftButton != MouseButtonState.Pressed))
            {
                return;
            }

            // CommandParameter is assigned just before ExecuteCommand, as a two-element array
            // holding sender and the event args.
            CommandParameter = new[] {sender, e};
            ExecuteCommand();
        }
    }
}
