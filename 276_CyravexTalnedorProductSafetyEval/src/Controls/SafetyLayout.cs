/*
 * Shows three titled areas of layout items and turns mouse presses on item borders into a
 * selection command. Each area's list comes in through a dependency property and is copied item by
 * item into an ItemsControl from the template. The copy happens both when the template is applied
 * and whenever a new list is assigned, so either order works. Titles, error flags and the add
 * commands are only stored for the template to bind to. A tunneling mouse-down handler walks up
 * from the pressed element and sends the data of the enclosing component border to
 * SelectItemCommand.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls;

public class SafetyLayout : Control
{
    /// <summary>
    /// Makes WPF apply the style keyed by this type from the theme resources; that style supplies
    /// the template whose named parts OnApplyTemplate looks up.
    /// </summary>
    static SafetyLayout()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(SafetyLayout),
            new FrameworkPropertyMetadata(typeof(SafetyLayout)));
    }

    /// <summary>
    /// The default is one empty collection created at registration, so every instance that sets no
    /// list reads the same object. The change callback does not run for that default, which is why
    /// OnApplyTemplate also copies the current value.
    /// </summary>
    public static readonly DependencyProperty Area1ItemsSourceProperty
        = DependencyProperty.Register(nameof(Area1ItemsSource), typeof(IList), typeof(SafetyLayout),
            new FrameworkPropertyMetadata(new ObservableCollection<IList>(),
                FrameworkPropertyMetadataOptions.None, OnArea1ItemsSourceChanged));

    public static readonly DependencyProperty Area1SubtitleProperty
        = DependencyProperty.Register(nameof(Area1Subtitle), typeof(string), typeof(SafetyLayout),
            new PropertyMetadata(null));

    public static readonly DependencyProperty Area1TitleProperty
        = DependencyProperty.Register(nameof(Area1Title), typeof(string), typeof(SafetyLayout), new PropertyMetadata(null));

    public static readonly DependencyProperty Area2ItemsSourceProperty
        = DependencyProperty.Register(nameof(Area2ItemsSource), typeof(IList), typeof(SafetyLayout),
            new FrameworkPropertyMetadata(new ObservableCollection<IList>(),
                FrameworkPropertyMetadataOptions.None, OnArea2ItemsSourceChanged));

    public static readonly DependencyProperty Area2SubtitleProperty
        = DependencyProperty.Register(nameof(Area2Subtitle), typeof(string), typeof(SafetyLayout),
            new PropertyMetadata(null));

    public static readonly DependencyProperty Area2TitleProperty
        = DependencyProperty.Register(nameof(Area2Title), typeof(string), typeof(SafetyLayout), new PropertyMetadata(null));

    public static readonly DependencyProperty Area3ItemsSourceProperty
        = DependencyProperty.Register(nameof(Area3ItemsSource), typeof(IList), typeof(SafetyLayout),
            new FrameworkPropertyMetadata(new ObservableCollection<IList>(),
                FrameworkPropertyMetadataOptions.None, OnArea3ItemsSourceChanged));

    public static readonly DependencyProperty Area3SubtitleProperty
        = DependencyProperty.Register(nameof(Area3Subtitle), typeof(string), typeof(SafetyLayout),
            new PropertyMetadata(null));

    public static readonly DependencyProperty Area3TitleProperty
        = DependencyProperty.Register(nameof(Area3Title), typeof(string), typeof(SafetyLayout), new PropertyMetadata(null));

    public static readonly DependencyProperty SelectItemCommandProperty =
        DependencyProperty.Register(nameof(SelectItemCommand), typeof(ICommand), typeof(SafetyLayout),
            new PropertyMetadata(null));

    public static readonly DependencyProperty Area1HasErrorProperty =
        DependencyProperty.Register(nameof(Area1HasError), typeof(bool), typeof(SafetyLayout), new PropertyMetadata(false));

    public static readonly DependencyProperty Area2HasErrorProperty =
        DependencyProperty.Register(nameof(Area2HasError), typeof(bool), typeof(SafetyLayout), new PropertyMetadata(false));

    public static readonly DependencyProperty Area3HasErrorProperty =
        DependencyProperty.Register(nameof(Area3HasError), typeof(bool), typeof(SafetyLayout), new PropertyMetadata(false));

    public static readonly DependencyProperty Area1AddGroupCommandProperty =
        DependencyProperty.Register(nameof(Area1AddGroupCommand), typeof(ICommand), typeof(SafetyLayout), new PropertyMetadata(null));

    public static readonly DependencyProperty Area2AddGroupCommandProperty =
        DependencyProperty.Register(nameof(Area2AddGroupCommand), typeof(ICommand), typeof(SafetyLayout), new PropertyMetadata(null));

    public static readonly DependencyProperty Area3AddGroupCommandProperty =
        DependencyProperty.Register(nameof(Area3AddGroupCommand), typeof(ICommand), typeof(SafetyLayout), new PropertyMetadata(null));

    /// <summary>
    /// Only areas 1 and 3 have a two-channel add command; area 2 has none.
    /// </summary>
    public static readonly DependencyProperty Area1AddTwoChannelCommandProperty =
        DependencyProperty.Register(nameof(Area1AddTwoChannelCommand), typeof(ICommand), typeof(SafetyLayout), new PropertyMetadata(null));

    public static readonly DependencyProperty Area3AddTwoChannelCommandProperty =
        DependencyProperty.Register(nameof(Area3AddTwoChannelCommand), typeof(ICommand), typeof(SafetyLayout), new PropertyMetadata(null));

    public static readonly DependencyProperty HideScrollBarsProperty =
        DependencyProperty.Register(nameof(HideScrollBars), typeof(bool), typeof(SafetyLayout), new PropertyMetadata(false));

    public ICommand Area1AddGroupCommand
    {
        get => (ICommand)GetValue(Area1AddGroupCommandProperty);
        set => SetValue(Area1AddGroupCommandProperty, value);
    }

    public ICommand Area1AddTwoChannelCommand
    {
        get => (ICommand)GetValue(Area1AddTwoChannelCommandProperty);
        set => SetValue(Area1AddTwoChannelCommandProperty, value);
    }

    public bool Area1HasError
    {
        get => (bool)GetValue(Area1HasErrorProperty);
        set => SetValue(Area1HasErrorProperty, value);
    }

    /// <summary>
    /// Null until OnApplyTemplate runs, and also null when the template has no part with that name
    /// or that part is not an ItemsControl.
    /// </summary>
    public ItemsControl Area1Items { get; private set; }

    public IList Area1ItemsSource
    {
        get => (IList)GetValue(Area1ItemsSourceProperty);
        set => SetValue(Area1ItemsSourceProperty, value);
    }

    public string Area1Subtitle
    {
        get => (string)GetValue(Area1SubtitleProperty);
        set => SetValue(Area1SubtitleProperty, value);
    }

    public string Area1Title
    {
        get => (string)GetValue(Area1TitleProperty);
        set => SetValue(Area1TitleProperty, value);
    }

    public ICommand Area2AddGroupCommand
    {
        get => (ICommand)GetValue(Area2AddGroupCommandProperty);
        set => SetValue(Area2AddGroupCommandProperty, value);
    }

    public bool Area2HasError
    {
        get => (bool)GetValue(Area2HasErrorProperty);
        set => SetValue(Area2HasErrorProperty, value);
    }

    public ItemsControl Area2Items { get; private set; }

    public IList Area2ItemsSource
    {
        get => (IList)GetValue(Area2ItemsSourceProperty);
        set => SetValue(Area2ItemsSourceProperty, value);
    }

    public string Area2Subtitle
    {
        get => (string)GetValue(Area2SubtitleProperty);
        set => SetValue(Area2SubtitleProperty, value);
    }

    public string Area2Title
    {
        get => (string)GetValue(Area2TitleProperty);
        set => SetValue(Area2TitleProperty, value);
    }

    public ICommand Area3AddGroupCommand
    {
        get => (ICommand)GetValue(Area3AddGroupCommandProperty);
        set => SetValue(Area3AddGroupCommandProperty, value);
    }

    public ICommand Area3AddTwoChannelCommand
    {
        get => (ICommand)GetValue(Area3AddTwoChannelCommandProperty);
        set => SetValue(Area3AddTwoChannelCommandProperty, value);
    }

    public bool Area3HasError
    {
        get => (bool)GetValue(Area3HasErrorProperty);
        set => SetValue(Area3HasErrorProperty, value);
    }

    public ItemsControl Area3Items { get; private set; }

    public IList Area3ItemsSource
    {
        get => (IList)GetValue(Area3ItemsSourceProperty);
        set => SetValue(Area3ItemsSourceProperty, value);
    }

    public string Area3Subtitle
    {
        get => (string)GetValue(Area3SubtitleProperty);
        set => SetValue(Area3SubtitleProperty, value);
    }

    public string Area3Title
    {
        get => (string)GetValue(Area3TitleProperty);
        set => SetValue(Area3TitleProperty, value);
    }

    public ICommand SelectItemCommand
    {
        get => (ICommand)GetValue(SelectItemCommandProperty);
        set => SetValue(SelectItemCommandProperty, value);
    }

    public bool HideScrollBars
    {
        get => (bool)GetValue(HideScrollBarsProperty);
        set => SetValue(HideScrollBarsProperty, value);
    }

    /// <summary>
    /// Runs after the template is built. The property callbacks may already have fired with no
    /// ItemsControl to fill, so each area is filled here from its current list. A missing part is
    /// skipped instead of failing, and that area then shows nothing.
    /// </summary>
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        Area1Items = GetTemplateChild("PART_Area1Items") as ItemsControl;
        Area2Items = GetTemplateChild("PART_Area2Items") as ItemsControl;
        Area3Items = GetTemplateChild("PART_Area3Items") as ItemsControl;

        if (Area1Items != null)
        {
            SetAreaItems(Area1Items, Area1ItemsSource);
        }
        if (Area2Items != null)
        {
            SetAreaItems(Area2Items, Area2ItemsSource);
        }
        if (Area3Items != null)
        {
            SetAreaItems(Area3Items, Area3ItemsSource);
        }
    }

    /// <summary>
    /// Runs when a different list object is assigned. Nothing here listens for additions or
    /// removals inside the same list, so the copied items are refreshed only by assigning a new
    /// list. Before the template is applied Area1Items is null, and the copy waits for
    /// OnApplyTemplate.
    /// </summary>
    private static void OnArea1ItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var control = (SafetyLayout)d;
        var newItems = (IList)e.NewValue;
        SetAreaItems(control.Area1Items, newItems);
    }

    /// <summary>
    /// Same as the area 1 callback, but for area 2's list and ItemsControl.
    /// </summary>
    private static void OnArea2ItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var control = (SafetyLayout)d;
        var newItems = (IList)e.NewValue;
        SetAreaItems(control.Area2Items, newItems);
    }

    /// <summary>
    /// Same as the area 1 callback, but for area 3's list and ItemsControl.
    /// </summary>
    private static void OnArea3ItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var control = (SafetyLayout)d;
        var newItems = (IList)e.NewValue;
        SetAreaItems(control.Area3Items, newItems);
    }

    /// <summary>
    /// With no command set, selection does nothing. The item is passed unchanged as the command
    /// parameter and is null when the border has no DataContext.
    /// </summary>
    protected void OnItemSelected(object item)
    {
        SelectItemCommand?.Execute(item);
    }

    /// <summary>
    /// Uses the tunneling preview event so selection runs before inner elements handle the press.
    /// Handled is not set, so the press still reaches them.
    /// </summary>
    protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
    {
        base.OnPreviewMouseDown(e);

        var source = e.OriginalSource as DependencyObject;

        // Walks from the pressed element up the visual tree toward the root. For example, pressing
        // text inside a component border climbs through the text and any panels, then reaches the
        // border and selects its data. Pressing a button inside that border meets the button first
        // and stops, so the button acts without changing the selection.
        for (; source != null; source = VisualTreeHelper.GetParent(source))
        {
            // This check runs on every ancestor, so a button anywhere between the pressed element
            // and the border prevents selection.
            if (source is System.Windows.Controls.Button or global::Cyravex.Base.Ui.Controls.Button)
            {
                return;
            }

            // Only a Border with exactly this name counts. The nearest one wins, so with nested
            // component borders the innermost item is selected. Reaching the root with no match
            // selects nothing.
            if (source is Border { Name: "PART_ComponentBorder" } border)
            {
                var dataContext = border.DataContext;
                OnItemSelected(dataContext);
                return;
            }
        }
    }

    /// <summary>
    /// Replaces an area's contents with the items of the list by filling the ItemsControl's Items
    /// collection directly. WPF rejects that with an exception when the control has ItemsSource
    /// set, so the template parts must not use ItemsSource. A null area returns before clearing,
    /// and a null list leaves the area empty.
    /// </summary>
    private static void SetAreaItems(ItemsControl area, IList newItems)
    {
        if (area == null)
        {
            return;
        }

        area.Items.Clear();

        if (newItems == null)
        {
            return;
        }

        foreach (var newItem in newItems)
        {
            area.Items.Add(newItem);
        }
    }
}
