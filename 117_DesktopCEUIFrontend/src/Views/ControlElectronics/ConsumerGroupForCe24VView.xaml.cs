/*
 * Lets the user drag consumer group list items by mouse and highlights drop targets. MouseMove on
 * a left-pressed item overlays an adorner copy of it on the list view's adorner layer, dims the
 * item and runs a move drag carrying its DataContext as ConsumerGroupElement. GiveFeedback, raised
 * during that drag, moves the adorner with the cursor using the shared fields, which MouseMove
 * clears once the drag ends. DragEnter and DragLeave swap the sender's border styling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Desktop.CE.UI.Backend.Models;
using Desktop.Common.UI.Controls;
using Desktop.Common.UI.Extensions;
using Desktop.Common.UI.Helpers;

using JetBrains.Annotations;

namespace Desktop.CE.UI.Frontend.Views.ControlElectronics;

/// <inheritdoc cref="UserControl" />
/// <summary>
///     Interaction logic for ConsumerGroupForCe24VView.xaml
///     The view used to describe consumer groups
/// </summary>
[UsedImplicitly]
public partial class ConsumerGroupForCe24VView : UserControl
{
    private AdornerLayer _dragDropAdornerLayer;

    private DraggableAdorner _dragDropAdorner;

    /// <summary>
    /// Cursor position in the adorner layer at grab time, subtracted during feedback so the adorner
    /// keeps the offset at which it was grabbed.
    /// </summary>
    private Point _grabPosition;

    [UsedImplicitly]
    public ConsumerGroupForCe24VView()
    {
        InitializeComponent();
    }

    private void ListViewItem_MouseMove(object sender, MouseEventArgs e)
    {
        if (sender is ListViewItem draggedItem && e.LeftButton == MouseButtonState.Pressed)
        {
            var listView = draggedItem.FindVisualParent<ListView>();
            _dragDropAdornerLayer = AdornerLayer.GetAdornerLayer(listView);
            _dragDropAdorner = new DraggableAdorner(draggedItem);
            _dragDropAdornerLayer.Add(_dragDropAdorner);
            _grabPosition = e.GetPosition(_dragDropAdornerLayer);
            draggedItem.Opacity = 0.5;
            // DoDragDrop blocks until the drop or cancel, so the restore and cleanup below run
            // only after the drag ends.
            DragDrop.DoDragDrop(draggedItem, new DataObject(typeof(ConsumerGroupElement), draggedItem.DataContext),
                DragDropEffects.Move);
            draggedItem.Opacity = 1.0;
            _dragDropAdornerLayer.Remove(_dragDropAdorner);
            _dragDropAdorner = null;
            _dragDropAdornerLayer = null;
        }
    }

    private void ListViewItem_GiveFeedback(object sender, GiveFeedbackEventArgs e)
    {
        // Example: grabbed at (10,5), cursor now at (110,45), so the adorner is arranged at
        // (100,40).
        var pos = WinApiUtils.GetCursorPosRelativeTo(_dragDropAdornerLayer);
        pos.X -= _grabPosition.X;
        pos.Y -= _grabPosition.Y;
        _dragDropAdorner.Arrange(new Rect(pos, _dragDropAdorner.DesiredSize));
    }

    private void GroupBox_DragEnter(object sender, DragEventArgs e)
    {
        if (e.Effects == DragDropEffects.Move && sender is Control styleControl)
        {
            styleControl.BorderBrush = Brushes.LightBlue;
            styleControl.BorderThickness = new Thickness(2);
        }
    }

    private void GroupBox_DragLeave(object sender, DragEventArgs e)
    {
        // Restores the gray 1px border that DragEnter replaced, again only for move drags.
        if (e.Effects == DragDropEffects.Move && sender is Control styleControl)
        {
            styleControl.BorderBrush = Brushes.LightGray;
            styleControl.BorderThickness = new Thickness(1);
        }
    }
}
