using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.MainCircuit.Views;

/// <summary>
/// Custom ListViewItem class for MainCircuit View
/// </summary>
/// <seealso cref="System.Windows.Controls.ListViewItem" />
internal class CustomListViewItem : ListViewItem
{
    private bool m_IsPreviewMouseLeftButtonDown;

    /// <summary>
    /// Invoked when an unhandled 
    /// System.Windows.Input.Mouse.PreviewMouseLeftButtonDown attached event reaches an
    /// element in its route that is derived from this class. Implement this method to
    /// add class handling for this event.
    /// </summary>
    /// <param name="e">
    /// The System.Windows.Input.MouseButtonEventArgs that contains the event data.
    /// This event data reports details about the left mouse button click.
    /// </param>
    protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        RemoveComponentHighLight();

        // The move handler runs first so its highlight removal and scroll viewer check happen on
        // every press.
        OnPreviewMouseMove(e);
        // A press on an already selected item is swallowed so the selection is kept; presses on
        // the scroll viewer still pass through. The flag lets a following Ctrl release deselect
        // it.
        if (IsSelected && IsSelected && e.OriginalSource is not ScrollViewer)
        {
            e.Handled = true;
            m_IsPreviewMouseLeftButtonDown = true;
            return;
        }

        base.OnPreviewMouseLeftButtonDown(e);
    }

    /// <summary>
    /// Invoked before an unhandled 
    /// System.Windows.UIElement.MouseLeftButtonDown routed event reaches an element
    /// in its route that is derived from this class. Implement this method to add class
    /// handling for this event.
    /// </summary>
    /// <param name="e">
    /// The System.Windows.Input.MouseButtonEventArgs that contains the event data.
    /// The event data reports that the left mouse button was pressed.
    /// </param>
    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        RemoveComponentHighLight();

        OnPreviewMouseMove(e);
        if (IsSelected && IsSelected && e.OriginalSource is not ScrollViewer)
        {
            e.Handled = true;
            m_IsPreviewMouseLeftButtonDown = true;
            return;
        }

        base.OnMouseLeftButtonDown(e);
    }

    /// <summary>
    /// Invoked when an unhandled 
    /// System.Windows.Input.Mouse.PreviewMouseRightButtonDown attached event reaches
    /// an element in its route that is derived from this class. Implement this
    /// method to add class handling for this event.
    /// </summary>
    /// <param name="e">
    /// The System.Windows.Input.MouseButtonEventArgs that contains the event data.
    /// This event data reports details about the right mouse button click.
    /// </param>
    protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
    {
        RemoveComponentHighLight();

        // A right press on the scroll viewer of a selected item is swallowed so the selection does
        // not change.
        if (IsSelected && e.OriginalSource is ScrollViewer)
        {
            e.Handled = true;
            return;
        }

        base.OnPreviewMouseRightButtonDown(e);
    }

    /// <summary>
    /// Invoked when an unhandled 
    /// System.Windows.Input.Mouse.PreviewMouseMove attached event reaches an element in
    /// its route that is derived from this class. Implement this method to add class
    /// handling for this event.
    /// </summary>
    /// <param name="e">
    /// The System.Windows.Input.MouseEventArgs that contains the event data.
    /// </param>
    protected override void OnPreviewMouseMove(MouseEventArgs e)
    {
        RemoveComponentHighLight();

        if (IsSelected && e.OriginalSource is ScrollViewer)
        {
            e.Handled = true;
            return;
        }

        base.OnPreviewMouseMove(e);
    }

    /// <summary>
    /// Invoked when an unhandled 
    /// System.Windows.Input.Mouse.MouseMove attached event reaches an element in
    /// its route that is derived from this class. Implement this method to add class
    /// handling for this event.
    /// </summary>
    /// <param name="e">
    /// The System.Windows.Input.MouseEventArgs that contains the event data.
    /// </param>
    protected override void OnMouseMove(MouseEventArgs e)
    {
        RemoveComponentHighLight();

        if (IsSelected && e.OriginalSource is ScrollViewer)
        {
            e.Handled = true;
            return;
        }

        base.OnMouseMove(e);
    }

    /// <summary>
    /// Method to remove component highlight
    /// </summary>
    private void RemoveComponentHighLight()
    {
        // Diagrams themselves keep their highlight; only other components have their selection
        // border cleared.
        if (this?.DataContext is not SingleLineDiagramBaseViewModel)
        {
            if (this?.Template?.FindName("BorderOnSelection", this) is Border border)
            {
                if (this?.DataContext is ConnectionViewModel)
                {
                    // Connections also stop taking hits on that border once it is cleared.
                    border.IsHitTestVisible = false;
                }

                border.BorderBrush = new SolidColorBrush(Colors.Transparent);
                border.Background = new SolidColorBrush(Colors.Transparent);
            }
        }
    }

    /// <summary>
    /// Called before the <see cref="E:System.Windows.UIElement.PreviewKeyDown"/> event occurs.
    /// </summary>
    /// <param name="e">The data for the event.</param>
    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        // Arrow keys, S, page keys, End, Home and Tab are marked handled so the list does not move
        // the selection or focus with them; other keys are left unhandled.
        var isNavigationKeys = e.Key == Key.Left
                               || e.Key == Key.Right
                               || e.Key == Key.Up
                               || e.Key == Key.Down;

        var isSelectionChangeKeys = e.Key == Key.S
                                    || e.Key == Key.PageDown
                                    || e.Key == Key.PageUp
                                    || e.Key == Key.End;
        var isCopyPasteDeleteKeys = e.Key == Key.Home
                                    || e.Key == Key.Tab;

        e.Handled = isNavigationKeys || isSelectionChangeKeys || isCopyPasteDeleteKeys;
    }

    /// <summary>
    /// Invoked before an unhandled 
    /// System.Windows.UIElement.MouseLeftButtonUp routed event reaches an element in
    /// its route that is derived from this class. Implement this method to add class
    /// handling for this event.
    /// </summary>
    /// <param name="e">
    /// The System.Windows.Input.MouseButtonEventArgs that contains the event data.
    /// The event data reports that the left mouse button was released.
    /// </param>
    protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
    {
        // With Ctrl held, releasing over an item that was pressed while selected deselects it.
        if (Keyboard.Modifiers == ModifierKeys.Control)
        {
            if (IsSelected && m_IsPreviewMouseLeftButtonDown)
            {
                IsSelected = false;
                m_IsPreviewMouseLeftButtonDown = false;
            }
        }
        else
        {
            // Without Ctrl the release is also passed as a button down to the base list item, so
            // the base handles selection on release.
            base.OnMouseLeftButtonDown(e);
        }
        
        base.OnMouseLeftButtonUp(e);
    }
}
