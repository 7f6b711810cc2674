/*
 * A ListView that sorts and groups the default collection view of its ItemsSource when a column
 * header is clicked, and lets a header be dragged either to reorder columns or, for columns with a
 * group property, to carry a serialized XAML label to a drop target. A preview mouse-down records
 * the start point, allows a drag only on a header that is not under a resize thumb, and lazily
 * finds the header row presenter and a DesignerCanvas below Parent. A preview mouse-move past a
 * one-unit threshold starts a modal DoDragDrop; a preview mouse-up with no drag is treated as a
 * header click that picks or flips the sort direction. _lastSortedOnColumn and _lastDirection
 * carry sort state across clicks, while ColumnBeingDragged lives from mouse-down until mouse-up or
 * the end of a drag. Changes to DefaultSortGroupName and DefaultSortGroupDirection are observed
 * through DependencyPropertyDescriptor and applied as a leading sort description and a single
 * group level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using WPF.ObneTia.Adorners;
using WPF.ObneTia.Controls.Utilities;
using Cyravex.Windows.Controls.GroupSortGridView.DesignerControls;


namespace Cyravex.Windows.Controls.GroupSortGridView.GridViewControls
{
  public class GroupSortAdornerListView : ListView
  {
    /// <summary>
    /// Chooses what a header click does in SortAndGroupListViewDecision: sort only, regroup only,
    /// or sort and then regroup; the metadata default is OnlySort.
    /// </summary>
    public enum ListViewState
    {
      OnlySort,
      OnlyGroup,
      SortAndGroup
    }

    /// <summary>
    /// The code compares DefaultSortGroupDirection with the literal "Ascending"; any other
    /// non-empty value, including "Descending", sorts descending.
    /// </summary>
    public struct SortDirection
    {
      public const string Ascending = "Ascending";
      public const string Descending = "Descending";
    }

    /// <summary>
    /// The three header style properties hold resource keys, not Style objects;
    /// SetListViewColumnHeaderStyle resolves them with TryFindResource, and an empty key clears
    /// HeaderContainerStyle.
    /// </summary>
    public static readonly DependencyProperty GroupSortAdornerListViewColumnHeaderSortedAscendingStyleProperty =
      DependencyProperty.Register(
        "GroupSortAdornerListViewColumnHeaderSortedAscendingStyle",
        typeof(string),
        typeof(GroupSortAdornerListView),
        new UIPropertyMetadata(""));

    public static readonly DependencyProperty GroupSortAdornerListViewColumnHeaderSortedDescendingStyleProperty =
      DependencyProperty.Register(
        "GroupSortAdornerListViewColumnHeaderSortedDescendingStyle",
        typeof(string),
        typeof(GroupSortAdornerListView),
        new UIPropertyMetadata(""));

    public static readonly DependencyProperty GroupSortAdornerListViewColumnHeaderNotSortedStyleProperty =
      DependencyProperty.Register(
        "GroupSortAdornerListViewColumnHeaderNotSortedStyle",
        typeof(string),
        typeof(GroupSortAdornerListView),
        new UIPropertyMetadata(""));

    /// <summary>
    /// Registered as an attached property but read and written through the instance wrapper below.
    /// </summary>
    public static readonly DependencyProperty GroupSortAdornerListViewStateProperty =
      DependencyProperty.RegisterAttached(
        "GroupSortAdornerListViewState",
        typeof(ListViewState),
        typeof(GroupSortAdornerListView),
        new UIPropertyMetadata(ListViewState.OnlySort));

    /// <summary>
    /// When non-empty, Sort always inserts this property as the first sort description, so rows
    /// stay ordered by it before the clicked column.
    /// </summary>
    public static readonly DependencyProperty DefaultSortGroupNameProperty =
      DependencyProperty.Register(
        "DefaultSortGroupName", typeof(string), typeof(GroupSortAdornerListView), new UIPropertyMetadata(string.Empty));

    public static readonly DependencyProperty DefaultSortGroupDirectionProperty =
      DependencyProperty.Register(
        "DefaultSortGroupDirection", typeof(string), typeof(GroupSortAdornerListView), new UIPropertyMetadata(string.Empty));

    private GridViewColumnHeader _columnBeingDragged;
    private GridViewColumnHeader _columnUnderDragCursor;

    /// <summary>
    /// XAML drag payload, rebuilt by SerializeGroupObject before every grouping drag.
    /// </summary>
    private DragObject _dataObject;
    private DesignerCanvas _designerCanvas;
    /// <summary>
    /// Created anew for each drag in InitializeAdornerLayer; the drag event overrides assume it
    /// exists.
    /// </summary>
    private DragAdorner _dragAdorner;
    private GridViewHeaderRowPresenter _gridViewHeaderRowPresenter;
    /// <summary>
    /// Set once the mouse moves past the threshold and cleared on mouse-up, so the release that
    /// ends a drag is not also handled as a sort click.
    /// </summary>
    private bool _isDragging;
    /// <summary>
    /// Decided on each mouse-down: true only over a header and not over a resize thumb.
    /// </summary>
    private bool _isDraggingAllowed;
    /// <summary>
    /// Written by every Sort call, including the default-group handlers, so the next click on the
    /// same column flips whatever direction was applied last.
    /// </summary>
    private ListSortDirection _lastDirection;
    private GroupSortGridViewColumn _lastSortedOnColumn;
    /// <summary>
    /// Cursor position relative to this list when the adorner was created;
    /// UpdateDragAdornerLocation measures movement from it.
    /// </summary>
    private Point _ptMouseDown;
    /// <summary>
    /// Guards the RemoveGroup subscription so the handler is attached at most once.
    /// </summary>
    private bool _removeGroupEventHookedup;
    /// <summary>
    /// Mouse-down position used by MouseDragged for the movement threshold.
    /// </summary>
    private Point _startPoint;

    /// <summary>
    /// All four must hold: the left button is still down, mouse-down allowed a drag, a header was
    /// recorded, and that header is not the padding header that fills space right of the last
    /// column.
    /// </summary>
    private bool CanStartDragOperation
    {
      get
      {
        if (Mouse.LeftButton != MouseButtonState.Pressed)
          return false;
        if (!_isDraggingAllowed)
          return false;
        if (ColumnBeingDragged == null)
          return false;
        if (ColumnBeingDragged.Role == GridViewColumnHeaderRole.Padding)
          return false;
        return true;
      }
    }

    private GridViewColumnHeader ColumnBeingDragged
    {
      get { return _columnBeingDragged; }
      set
      {
        if (_columnBeingDragged != value)
          _columnBeingDragged = value;
      }
    }

    /// <summary>
    /// The loop runs twice: the first pass clears IsUnderDragCursor on the old header, the second
    /// stores the new header and sets the flag on it. Moving from header A to B sets A false and
    /// then B true; a null on either side skips that side.
    /// </summary>
    private GridViewColumnHeader ColumnUnderDragCursor
    {
      get { return _columnUnderDragCursor; }
      set
      {
        if (_columnUnderDragCursor == value)
          return;

        for (int i = 0; i < 2; i++)
        {
          // In this loop, false is passed first.

          bool isDragging = i == 1;

          if (isDragging)
            _columnUnderDragCursor = value;

          if (_columnUnderDragCursor != null)
            ListViewColumnHeaderDragState.SetIsUnderDragCursor(_columnUnderDragCursor, isDragging);
        }
      }
    }

    /// <summary>
    /// Changes reach OnDefaultSortGroupDirectionChanged through a DependencyPropertyDescriptor, so
    /// bindings and styles trigger it as well as this setter.
    /// </summary>
    public string DefaultSortGroupDirection
    {
      get
      {
        return GetValue(DefaultSortGroupDirectionProperty) as string;
      }
      set
      {
        SetValue(DefaultSortGroupDirectionProperty, value);
      }
    }

    public string DefaultSortGroupName
    {
      get
      {
        return GetValue(DefaultSortGroupNameProperty) as string;
      }
      set
      {
        SetValue(DefaultSortGroupNameProperty, value);
      }
    }

    public string GroupSortAdornerListViewColumnHeaderNotSortedStyle
    {
      get
      {
        return GetValue(GroupSortAdornerListViewColumnHeaderNotSortedStyleProperty) as string;
      }
      set
      {
        SetValue(GroupSortAdornerListViewColumnHeaderNotSortedStyleProperty, value);
      }
    }

    public string GroupSortAdornerListViewColumnHeaderSortedAscendingStyle
    {
      get
      {
        return GetValue(GroupSortAdornerListViewColumnHeaderSortedAscendingStyleProperty) as string;
      }
      set
      {
        SetValue(GroupSortAdornerListViewColumnHeaderSortedAscendingStyleProperty, value);
      }
    }

    public string GroupSortAdornerListViewColumnHeaderSortedDescendingStyle
    {
      get
      {
        return GetValue(GroupSortAdornerListViewColumnHeaderSortedDescendingStyleProperty) as string;
      }
      set
      {
        SetValue(GroupSortAdornerListViewColumnHeaderSortedDescendingStyleProperty, value);
      }
    }

    public ListViewState GroupSortAdornerListViewState
    {
      get
      {
        return (ListViewState) GetValue(GroupSortAdornerListViewStateProperty);
      }
      set
      {
        SetValue(GroupSortAdornerListViewStateProperty, value);
      }
    }

    /// <summary>
    /// Handler for the designer canvas RemoveGroup event; the string is the group property name to
    /// drop from the view.
    /// </summary>
    private void DcRemoveGroup(string groupName)
    {
      RemoveGroup(groupName);
    }

    /// <summary>
    /// Starts a modal Move drag with a placeholder string payload; the column move itself happens
    /// in OnDrop while DoDragDrop is running. Clearing both headers afterwards makes
    /// CanStartDragOperation false, so further mouse moves do not start another drag.
    /// </summary>
    private void DropForColumnReorderOnly()
    {
      // Initialize the drag adorner.
      AdornerLayer layer = InitializeAdornerLayer(ColumnBeingDragged);

      DragDrop.DoDragDrop(this, "Something", DragDropEffects.Move);

      // Clean up.
      if (layer != null)
        layer.Remove(_dragAdorner);

      ColumnUnderDragCursor = null;
      ColumnBeingDragged = null;
    }

    /// <summary>
    /// The view is grouped only when the drop target reports Copy; a Move result, such as a drop
    /// back on the header row where OnDrop sets Move, leaves grouping unchanged.
    /// </summary>
    private void DropForGrouping(GroupSortGridViewColumn sortCol)
    {
      SerializeGroupObject(sortCol.GroupPropertyName, sortCol.Header.ToString());
      if (_dataObject == null)
        return;

      // Initialize the drag adorner.
      AdornerLayer layer = InitializeAdornerLayer(ColumnBeingDragged);

      // Start the drag-drop op.
      if (
        DragDrop.DoDragDrop(this, _dataObject, DragDropEffects.Copy | DragDropEffects.Move) == DragDropEffects.Copy)
        Group(sortCol.GroupPropertyName);

      if (layer != null)
        layer.Remove(_dragAdorner);

      ColumnUnderDragCursor = null;
      ColumnBeingDragged = null;
    }

    /// <summary>
    /// Depth-first search that matches only the exact runtime type, not subclasses, and does not
    /// descend into a match, so nested elements of the same type under a match are not collected.
    /// </summary>
    private void FindAllElements2(Type T, Visual root, List<Visual> elementList)
    {
      if (root == null)
        return;
      if (T.Equals(root.GetType()))
      {
        elementList.Add(root);
        return;
      }

      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
      {
        var child = VisualTreeHelper.GetChild(root, i) as Visual;
        FindAllElements2(T, child, elementList);
      }
    }

    /// <summary>
    /// Every group description in the view must be a PropertyGroupDescription, as Group adds; Cast
    /// throws on any other kind. Returns the first match by property name, or null.
    /// </summary>
    private GroupDescription FindGroup(string groupName, ICollectionView dataCollection)
    {
      return dataCollection.GroupDescriptions.Cast<PropertyGroupDescription>().FirstOrDefault(
        (gd) => gd.PropertyName == groupName);
    }

    /// <summary>
    /// The start element itself is tested first; the walk follows logical parents and returns null
    /// when no ancestor matches.
    /// </summary>
    public static DependencyObject FindLogicalAncestor(DependencyObject startElement,
      Predicate<DependencyObject> condition)
    {
      DependencyObject element = startElement;

      while (element != null && !condition(element))
        element = LogicalTreeHelper.GetParent(element);

      return element;
    }

    public static T FindLogicalAncestorByType<T>(DependencyObject startElement) where T : DependencyObject
    {
      return (T) FindLogicalAncestor(startElement, o => o is T);
    }

    /// <summary>
    /// Same as FindLogicalAncestor but climbs the visual tree.
    /// </summary>
    public static DependencyObject FindVisualAncestor(DependencyObject startElement,
      Predicate<DependencyObject> condition)
    {
      DependencyObject element = startElement;

      while (element != null && !condition(element))
        element = VisualTreeHelper.GetParent(element);

      return element;
    }

    public static T FindVisualAncestorByType<T>(DependencyObject startElement) where T : DependencyObject
    {
      return (T) FindVisualAncestor(startElement, o => o is T);
    }

    /// <summary>
    /// Pre-order depth-first search that excludes the start element and returns the first
    /// descendant of type T, or null.
    /// </summary>
    private T FindVisualDescendantByType<T>(DependencyObject startElement) where T : DependencyObject
    {
      int count = VisualTreeHelper.GetChildrenCount(startElement);
      for (int i = 0; i < count; i++)
      {
        DependencyObject dobj = VisualTreeHelper.GetChild(startElement, i);
        if (dobj != null && dobj is T)
          return (T) dobj;

        T descendant = FindVisualDescendantByType<T>(dobj);
        if (descendant != null)
          return descendant;
      }

      return null;
    }

    /// <summary>
    /// Collects every header in this list's visual tree and returns the first whose bounds contain
    /// the cursor, or null.
    /// </summary>
    private GridViewColumnHeader GetColumnHeaderUnderDragCursor()
    {
      List<Visual> eleList = new List<Visual>();
      FindAllElements2(typeof(GridViewColumnHeader), this, eleList);

      return eleList.OfType<GridViewColumnHeader>().FirstOrDefault(IsMouseOver2);
    }

    /// <summary>
    /// A Thumb here is a header resize gripper; a press on one is a resize, so mouse-down refuses
    /// to start a drag over it.
    /// </summary>
    private Thumb GetThumbUnderDragCursor()
    {
      List<Visual> eleList = new List<Visual>();
      FindAllElements2(typeof(Thumb), this, eleList);

      return eleList.OfType<Thumb>().FirstOrDefault(IsMouseOver2);
    }

    /// <summary>
    /// A property that is already grouped is skipped so no duplicate level is added; Refresh
    /// reapplies grouping to the view.
    /// </summary>
    private void Group(string groupBy)
    {
      ICollectionView dataView = CollectionViewSource.GetDefaultView(ItemsSource);

      if (GroupExists(groupBy, dataView))
        return;

      var groupDescription =
        new PropertyGroupDescription {PropertyName = groupBy};
      dataView.GroupDescriptions.Add(groupDescription);
      dataView.Refresh();
    }

    private bool GroupExists(string groupName, ICollectionView dataCollection)
    {
      return FindGroup(groupName, dataCollection) != null;
    }

    /// <summary>
    /// Tried on every allowed mouse-down because the canvas may only be found once
    /// LoadObjectsNeeded has run.
    /// </summary>
    private void HookupDesignerCanvasRemoveGroupEvent()
    {
      if (!_removeGroupEventHookedup && _designerCanvas != null)
      {
        _designerCanvas.RemoveGroup += DcRemoveGroup;
        _removeGroupEventHookedup = true;
      }
    }

    /// <summary>
    /// The VisualBrush paints the live header, so the adorner looks like the dragged header at its
    /// rendered size and 0.7 opacity.
    /// </summary>
    private AdornerLayer InitializeAdornerLayer(GridViewColumnHeader itemToDrag)
    {
      var adornment = new VisualBrush(itemToDrag);

      // Create the drag adorner and initialize it to use a VisualBrush
      // shaped like the UIElement we want to drag in the drag-drop operation.
      _dragAdorner = new DragAdorner(this, itemToDrag.RenderSize, adornment);
      _dragAdorner.Opacity = 0.7;

      // Add the adorner to the adorner layer.
      AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
      layer.Add(_dragAdorner);

      // Recorded here so the adorner offset starts from the cursor position at the beginning of
      // this drag.
      _ptMouseDown = MouseUtilities.GetMousePosition(this);

      return layer;
    }

    /// <summary>
    /// Bounds and mouse position are both taken relative to the visual itself, so they share one
    /// coordinate space. A null visual counts as under the cursor.
    /// </summary>
    private bool IsMouseOver2(Visual visual)
    {
      if (visual == null)
        return true;
      // Find the bounds of the element relative to the supplied reference object.
      Rect bounds = VisualTreeHelper.GetDescendantBounds(visual);
      Point mousePos = MouseUtilities.GetMousePosition(visual);

      return bounds.Contains(mousePos);
    }

    /// <summary>
    /// Both lookups are cached after the first success; the canvas is searched among visual
    /// descendants of Parent, so it must sit in the parent's subtree.
    /// </summary>
    private void LoadObjectsNeeded()
    {
      if (_gridViewHeaderRowPresenter == null)
        _gridViewHeaderRowPresenter = FindVisualDescendantByType<GridViewHeaderRowPresenter>(this);

      if (_designerCanvas == null)
        _designerCanvas = FindVisualDescendantByType<DesignerCanvas>(Parent);
    }

    /// <summary>
    /// More than one unit on either axis counts as a drag: from (10,10), a move to (11,10) does
    /// not, (12,10) does.
    /// </summary>
    private bool MouseDragged(Point currPoint)
    {
      return (Math.Abs(_startPoint.X - currPoint.X) > 1) || (Math.Abs(_startPoint.Y - currPoint.Y) > 1);
    }

    /// <summary>
    /// An empty direction does nothing; otherwise the view is re-sorted on DefaultSortGroupName in
    /// the new direction.
    /// </summary>
    private void OnDefaultSortGroupDirectionChanged(object sender, EventArgs e)
    {
      if (string.Empty != DefaultSortGroupDirection)
        Sort(DefaultSortGroupName,
          DefaultSortGroupDirection == "Ascending" ? ListSortDirection.Ascending : ListSortDirection.Descending);
    }

    /// <summary>
    /// Null removes all grouping; a non-empty name sorts by it and replaces any grouping with a
    /// single level on it; an empty string does nothing.
    /// </summary>
    private void OnDefaultSortGroupNameChanged(object sender, EventArgs e)
    {
      if (DefaultSortGroupName == null)
      {
        RemoveAllGroup();
        return;
      }
      if (string.Empty != DefaultSortGroupName)
      {
        Sort(DefaultSortGroupName,
          DefaultSortGroupDirection == "Ascending" ? ListSortDirection.Ascending : ListSortDirection.Descending);
        RemoveAllGroup();
        Group(DefaultSortGroupName);
      }
    }

    protected override void OnDragEnter(DragEventArgs e)
    {
      _dragAdorner.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// The adorner stays visible only while the cursor is over both the header row presenter and
    /// the designer canvas; leaving either hides it, and a null one counts as still under the
    /// cursor.
    /// </summary>
    protected override void OnDragLeave(DragEventArgs e)
    {
      if (!IsMouseOver2(_gridViewHeaderRowPresenter))
        _dragAdorner.Visibility = Visibility.Collapsed;
      else if (!IsMouseOver2(_designerCanvas))
        _dragAdorner.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Forcing Move keeps a drag cursor shown; the adorner follows the mouse and the header under
    /// the cursor gets its IsUnderDragCursor flag.
    /// </summary>
    protected override void OnDragOver(DragEventArgs e)
    {
      // This fixes the no drag cursor bug.
      // http://stackoverflow.com/questions/4279667/wpf-drag-and-drop-shows-no-drag-cursor
      e.Effects = DragDropEffects.Move;
      UpdateDragAdornerLocation();

      ColumnUnderDragCursor = GetColumnHeaderUnderDragCursor();
    }

    /// <summary>
    /// Reorders columns in the header row presenter, which moves the matching cells as well.
    /// Dragging index 3 onto index 1 moves that column to 1 and shifts the others right.
    /// </summary>
    protected override void OnDrop(DragEventArgs e)
    {
      if (ColumnBeingDragged != null)
      {
        if (ColumnUnderDragCursor != null)
        {
          GridViewColumn colBeingDragged = ColumnBeingDragged.Column;
          GridViewColumn colUnderDragCursor = ColumnUnderDragCursor.Column;

          // This fixes the no drag cursor bug.
          // http://stackoverflow.com/questions/4279667/wpf-drag-and-drop-shows-no-drag-cursor
          e.Effects = DragDropEffects.Move;

          int colBeingDraggedIndex = _gridViewHeaderRowPresenter.Columns.IndexOf(colBeingDragged);
          int colUnderDragCursorIndex = _gridViewHeaderRowPresenter.Columns.IndexOf(colUnderDragCursor);

          // A target index of 0 (first column) or -1 (a header not in Columns, such as padding)
          // leaves the order unchanged.
          if (colUnderDragCursorIndex > 0)
            _gridViewHeaderRowPresenter.Columns.Move(colBeingDraggedIndex, colUnderDragCursorIndex);
        }
      }
    }

    /// <summary>
    /// Drops stay disabled on the list itself; mouse-down enables them only on the header row
    /// presenter.
    /// </summary>
    protected override void OnInitialized(EventArgs e)
    {
      // http://stackoverflow.com/questions/3284776/custom-drag-and-drop-stops-working-after-performing-other-drag-and-drop-actions
      AllowDrop = false;

      // Value-change subscriptions are added here and again on Loaded; the Loaded handler removes
      // before adding, so each handler stays attached once.
      DependencyPropertyDescriptor.FromProperty(DefaultSortGroupDirectionProperty, typeof(GroupSortAdornerListView)).
        AddValueChanged(this, OnDefaultSortGroupDirectionChanged);

      DependencyPropertyDescriptor.FromProperty(DefaultSortGroupNameProperty, typeof(GroupSortAdornerListView)).
        AddValueChanged(this, OnDefaultSortGroupNameChanged);

      Loaded += OnLoadedHookValueChanged;
      Unloaded += OnUnloadedUnhookValueChanged;

      var view = View as GridView;

      if (view != null)
      {
        GroupSortGridViewColumn defaultSortColumn = null;
        // Ends on the first GroupSortGridViewColumn flagged IsDefaultSortColumn; every other
        // column resets the candidate to null. For [plain, group-sort, group-sort default] the
        // third is chosen; with no flagged column it stays null.
        foreach (GridViewColumn gvc in view.Columns)
        {
          defaultSortColumn = gvc as GroupSortGridViewColumn;
          if (defaultSortColumn != null)
          {
            if (defaultSortColumn.IsDefaultSortColumn)
              break;
            defaultSortColumn = null;
          }
        }

        // The default column is sorted ascending, gets the ascending header style when one is
        // named, and the first row is selected.
        if (defaultSortColumn != null)
        {
          _lastSortedOnColumn = defaultSortColumn;
          Sort(defaultSortColumn.SortPropertyName, ListSortDirection.Ascending);
          if (!string.IsNullOrEmpty(GroupSortAdornerListViewColumnHeaderSortedAscendingStyle))
            defaultSortColumn.HeaderContainerStyle =
              TryFindResource(GroupSortAdornerListViewColumnHeaderSortedAscendingStyle) as Style;

          SelectedIndex = 0;
        }
      }

      base.OnInitialized(e);

      // Builds a placeholder drag payload once the control is initialized.
      SerializeGroupObject("Initialize", "Initialize");
    }

    /// <summary>
    /// Removing first prevents a second copy of each handler when Loaded follows OnInitialized or
    /// fires again after an Unload.
    /// </summary>
    private void OnLoadedHookValueChanged(object sender, RoutedEventArgs e)
    {
      OnUnloadedUnhookValueChanged(sender, e);
      DependencyPropertyDescriptor.FromProperty(DefaultSortGroupDirectionProperty, typeof(GroupSortAdornerListView)).
        AddValueChanged(this, OnDefaultSortGroupDirectionChanged);
      DependencyPropertyDescriptor.FromProperty(DefaultSortGroupNameProperty, typeof(GroupSortAdornerListView)).
        AddValueChanged(this, OnDefaultSortGroupNameChanged);
    }

    private void OnUnloadedUnhookValueChanged(object sender, RoutedEventArgs e)
    {
      DependencyPropertyDescriptor.FromProperty(DefaultSortGroupDirectionProperty, typeof(GroupSortAdornerListView)).
        RemoveValueChanged(this, OnDefaultSortGroupDirectionChanged);
      DependencyPropertyDescriptor.FromProperty(DefaultSortGroupNameProperty, typeof(GroupSortAdornerListView)).
        RemoveValueChanged(this, OnDefaultSortGroupNameChanged);
    }

    /// <summary>
    /// Row selection is updated on every press, including presses on headers.
    /// </summary>
    protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
    {
      base.OnPreviewMouseLeftButtonDown(e);
      SelectListViewItemUnderCursor();

      _startPoint = e.GetPosition(this);

      Thumb thumb = GetThumbUnderDragCursor();
      GridViewColumnHeader colToMove = GetColumnHeaderUnderDragCursor();
      // Dragging is allowed only with a header under the cursor and no resize thumb there.
      if ((thumb == null) && (colToMove != null))
        _isDraggingAllowed = true;
      else
        _isDraggingAllowed = false;

      if (!_isDraggingAllowed)
        return;

      ColumnBeingDragged = GetColumnHeaderUnderDragCursor();

      LoadObjectsNeeded();

      HookupDesignerCanvasRemoveGroupEvent();

      _gridViewHeaderRowPresenter.AllowDrop = true;
    }

    /// <summary>
    /// A release with no drag in progress is a header click. A new column, or any click when none
    /// was sorted, sorts ascending; the same column, compared case-insensitively by
    /// SortPropertyName, flips the last direction. Clicking Name gives ascending, again descending,
    /// then Age gives ascending and resets Name's header style.
    /// </summary>
    protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
    {
      base.OnPreviewMouseLeftButtonUp(e);

      if (!_isDragging)
      {
        GridViewColumnHeader headerClicked = ColumnBeingDragged;

        if (headerClicked != null)
        {
          if (headerClicked.Role != GridViewColumnHeaderRole.Padding)
          {
            var col = headerClicked.Column as GroupSortGridViewColumn;
            if (col != null)
              if (!string.IsNullOrEmpty(col.SortPropertyName))
              {
                ListSortDirection direction;
                bool newSortColumn = false;

                if (_lastSortedOnColumn == null || string.IsNullOrEmpty(_lastSortedOnColumn.SortPropertyName) ||
                    !string.Equals(col.SortPropertyName, _lastSortedOnColumn.SortPropertyName,
                      StringComparison.InvariantCultureIgnoreCase))
                {
                  newSortColumn = true;
                  direction = ListSortDirection.Ascending;
                }
                else
                  direction = _lastDirection == ListSortDirection.Ascending
                    ? ListSortDirection.Descending
                    : ListSortDirection.Ascending;


                SortAndGroupListViewDecision(col, direction);
                SetListViewColumnHeaderStyle(col,
                  direction == ListSortDirection.Ascending
                    ? GroupSortAdornerListViewColumnHeaderSortedAscendingStyle
                    : GroupSortAdornerListViewColumnHeaderSortedDescendingStyle);

                // The previous header is restyled only when switching columns; the same column has
                // just been restyled above.
                if (newSortColumn && _lastSortedOnColumn != null)
                  SetListViewColumnHeaderStyle(_lastSortedOnColumn, GroupSortAdornerListViewColumnHeaderNotSortedStyle);

                _lastSortedOnColumn = col;
              }
          }
        }
      }

      // Drag and header state is cleared on every release, whether or not it was a click.
      _isDragging = false;
      ColumnBeingDragged = null;
      ColumnUnderDragCursor = null;
    }

    /// <summary>
    /// DoDragDrop is modal, so this handler returns only after the drop has finished.
    /// </summary>
    protected override void OnPreviewMouseMove(MouseEventArgs e)
    {
      base.OnPreviewMouseMove(e);
      if (!CanStartDragOperation)
        return;

      if (!MouseDragged(e.GetPosition(this)))
        return;

      // A drag operation should begin.
      _isDragging = true;

      var sortCol = ColumnBeingDragged.Column as GroupSortGridViewColumn;
      string groupPropertyName = "";
      if (sortCol != null)
        groupPropertyName = sortCol.GroupPropertyName;

      // A GroupSortGridViewColumn whose GroupPropertyName is not the empty string starts a
      // grouping drag; every other header only reorders.
      if (groupPropertyName != "")
        DropForGrouping(sortCol);
      else
        DropForColumnReorderOnly();
    }

    /// <summary>
    /// Clears every group level from the default view of ItemsSource and refreshes it.
    /// </summary>
    private void RemoveAllGroup()
    {
      ICollectionView dataView = CollectionViewSource.GetDefaultView(ItemsSource);
      dataView.GroupDescriptions.Clear();
      dataView.Refresh();
    }

    private void RemoveGroup(string groupName)
    {
      ICollectionView dataView = CollectionViewSource.GetDefaultView(ItemsSource);
      GroupDescription toRemove = FindGroup(groupName, dataView);
      dataView.GroupDescriptions.Remove(toRemove);
      dataView.Refresh();
    }

    /// <summary>
    /// Every item's IsSelected is set to whether the cursor is over it, so a press outside all
    /// rows, for example on a header, deselects every item.
    /// </summary>
    private void SelectListViewItemUnderCursor()
    {
      List<Visual> eleList = new List<Visual>();
      FindAllElements2(typeof(ListViewItem), this, eleList);
      foreach (var x in eleList.OfType<ListViewItem>())
      {
        x.IsSelected = IsMouseOver2(x);
      }
    }

    /// <summary>
    /// Builds a black-bordered TextBlock on a beige background, named after the group property and
    /// holding the header text padded by spaces, then serializes it with XamlWriter into a new
    /// DragObject. IsHitTestVisible is false so the rebuilt label does not catch mouse input.
    /// </summary>
    private void SerializeGroupObject(string groupName, string headerName)
    {
      var border = new Border();
      var br = new SolidColorBrush(Colors.Black);
      border.BorderBrush = br;
      border.BorderThickness = new Thickness(1);
      var textBlock = new System.Windows.Controls.TextBlock {Name = groupName, Text = " " + headerName + " "};
      var wh = new SolidColorBrush(Colors.Beige);
      textBlock.Background = wh;
      border.Child = textBlock;
      border.IsHitTestVisible = false;
      string xaml = XamlWriter.Save(border);
      _dataObject = new DragObject {Xaml = xaml};
    }

    /// <summary>
    /// An empty key clears the header style; a key TryFindResource cannot resolve to a Style also
    /// yields null.
    /// </summary>
    private void SetListViewColumnHeaderStyle(GroupSortGridViewColumn col, string listViewColumnHeaderStyle)
    {
      if (!string.IsNullOrEmpty(listViewColumnHeaderStyle))
        col.HeaderContainerStyle = TryFindResource(listViewColumnHeaderStyle) as Style;
      else
        col.HeaderContainerStyle = null;
    }

    /// <summary>
    /// Replaces all sort descriptions, with the default group property first when set. With
    /// DefaultSortGroupName "Region" ascending, a descending click on Price gives [Region
    /// ascending, Price descending].
    /// </summary>
    private void Sort(string sortBy, ListSortDirection direction)
    {
      _lastDirection = direction;

      ICollectionView dataView =
        CollectionViewSource.GetDefaultView(ItemsSource);
      dataView.SortDescriptions.Clear();

      if (!string.IsNullOrEmpty(DefaultSortGroupName))
        dataView.SortDescriptions.Add(new SortDescription(DefaultSortGroupName,
          DefaultSortGroupDirection == "Ascending" ? ListSortDirection.Ascending : ListSortDirection.Descending));

      var sd = new SortDescription(sortBy, direction);
      dataView.SortDescriptions.Add(sd);
      dataView.Refresh();
    }

    /// <summary>
    /// Undefined ListViewState values, such as an out-of-range integer cast to the enum, throw.
    /// </summary>
    private void SortAndGroupListViewDecision(GroupSortGridViewColumn groupSortGridViewColumn,
      ListSortDirection direction)
    {
      switch (GroupSortAdornerListViewState)
      {
        case ListViewState.OnlySort:
          Sort(groupSortGridViewColumn.SortPropertyName, direction);
          break;
        case ListViewState.OnlyGroup:
          RemoveAllGroup();
          if (string.Empty != groupSortGridViewColumn.GroupPropertyName)
            Group(groupSortGridViewColumn.GroupPropertyName);
          break;
        case ListViewState.SortAndGroup:
          Sort(groupSortGridViewColumn.SortPropertyName, direction);
          RemoveAllGroup();
          if (string.Empty != groupSortGridViewColumn.GroupPropertyName)
            Group(groupSortGridViewColumn.GroupPropertyName);
          break;
        default:
          throw new Exception("No correct ListViewState");
      }
    }

    /// <summary>
    /// The adorner offset is the header's top-left in list coordinates plus the cursor movement
    /// since the drag began, which preserves the grab point. Header at (100,0), press at (120,10),
    /// cursor now at (150,40) gives (130,30).
    /// </summary>
    private void UpdateDragAdornerLocation()
    {
      if (_dragAdorner != null)
      {
        var dragPoint = MouseUtilities.GetMousePosition(this);

        var temp = ColumnBeingDragged.TranslatePoint(new Point(0, 0), this);
        double ytop = temp.Y + dragPoint.Y - _ptMouseDown.Y;
        double xleft = dragPoint.X + temp.X - _ptMouseDown.X;
        _dragAdorner.SetOffsets(xleft, ytop);
      }
    }
  }
}
