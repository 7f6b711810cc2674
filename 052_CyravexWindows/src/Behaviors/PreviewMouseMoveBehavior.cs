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
    public class PreviewMouseMoveBehavior : CommandBehaviorBase<UIElement>
    {
        /// <summary>
        /// Subscribes at construction, so the behavior exists only for an element that is passed
        /// in.
        /// </summary>
        public PreviewMouseMoveBehavior(UIElement element)
            : base(element)
        {
            element.PreviewMouseMove += OnPreviewMouseMove;
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Unlike PreviewMouseDragBehavior, this fires on every move whatever the button state.
            // Only a null Source is skipped.
            if (e.Source == null)
                return;

            // Assigned just before ExecuteCommand, as a two-element array holding sender and the
            // event args.
            CommandParameter = new[] {sender, e};
            ExecuteCommand();
        }
    }
}
