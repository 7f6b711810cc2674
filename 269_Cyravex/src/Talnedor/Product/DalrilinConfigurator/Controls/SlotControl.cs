/*
 * A templated slot control whose template must supply a button and a text block. When the template
 * is applied, the button's click runs SelectCommand with the DataContext and its double-click runs
 * EditCommand with null. The text block shows text looked up from AddTextId through a text
 * provider taken from the service locator, or the raw id in design mode, and it collapses when it
 * has no text. UpdateText runs both when the template is applied and when AddTextId changes, so
 * the id can be set before or after templating. This class gives Mlfb, IsSelected and HasMlfb no
 * logic of its own.
 */
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Controls;

[TemplatePart(Name = "PART_ImageButton", Type = typeof(Button))]
[TemplatePart(Name = "PART_AddTextBlock", Type = typeof(TextBlock))]
internal class SlotControl : Control
{
    public static readonly DependencyProperty SelectCommandProperty =
        DependencyProperty.Register(
            nameof(SelectCommand),
            typeof(ICommand),
            typeof(SlotControl),
            new PropertyMetadata(null));

    public static readonly DependencyProperty EditCommandProperty =
        DependencyProperty.Register(
            nameof(EditCommand),
            typeof(ICommand),
            typeof(SlotControl),
            new PropertyMetadata(null));

    public static readonly DependencyProperty MlfbProperty =
        DependencyProperty.Register(
            nameof(Mlfb),
            typeof(string),
            typeof(SlotControl),
            new PropertyMetadata(null));

    public static readonly DependencyProperty IsSelectedProperty =
        DependencyProperty.Register(
            nameof(IsSelected),
            typeof(bool),
            typeof(SlotControl),
            new PropertyMetadata(false));

    public static readonly DependencyProperty HasMlfbProperty =
        DependencyProperty.Register(
            nameof(HasMlfb),
            typeof(bool),
            typeof(SlotControl),
            new PropertyMetadata(false));

    /// <summary>
    /// The change callback refreshes the text; before the template is applied the text block is
    /// still null and UpdateText does nothing, so OnApplyTemplate catches up later.
    /// </summary>
    public static readonly DependencyProperty AddTextIdProperty =
        DependencyProperty.Register(
            nameof(AddTextId),
            typeof(string),
            typeof(SlotControl),
            new PropertyMetadata(null, OnTextIdChanged));

    /// <summary>
    /// Both stay null until OnApplyTemplate has found the template parts.
    /// </summary>
    private Button? _imageButton;
    private TextBlock? _textBlock;


    static SlotControl()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SlotControl),
            new FrameworkPropertyMetadata(typeof(SlotControl)));
    }

    public string? AddTextId
    {
        get
        {
            return (string?)GetValue(AddTextIdProperty);
        }
        set
        {
            SetValue(AddTextIdProperty, value);
        }
    }

    public ICommand EditCommand
    {
        get
        {
            return (ICommand)GetValue(EditCommandProperty);
        }
        set
        {
            SetValue(EditCommandProperty, value);
        }
    }

    public bool HasMlfb
    {
        get
        {
            return (bool)GetValue(HasMlfbProperty);
        }
        set
        {
            SetValue(HasMlfbProperty, value);
        }
    }

    public bool IsSelected
    {
        get
        {
            return (bool)GetValue(IsSelectedProperty);
        }
        set
        {
            SetValue(IsSelectedProperty, value);
        }
    }

    public string? Mlfb
    {
        get
        {
            return (string?)GetValue(MlfbProperty);
        }
        set
        {
            SetValue(MlfbProperty, value);
        }
    }

    public ICommand SelectCommand
    {
        get
        {
            return (ICommand)GetValue(SelectCommandProperty);
        }
        set
        {
            SetValue(SelectCommandProperty, value);
        }
    }

    /// <summary>
    /// Passes null as the parameter, unlike Select, which passes the DataContext.
    /// </summary>
    private void Edit(object sender, MouseButtonEventArgs e)
    {
        EditCommand?.Execute(null);
    }

    /// <summary>
    /// A fresh DependencyObject is queried so the check does not depend on this instance's state.
    /// </summary>
    private static bool IsInDesignMode()
    {
        return DesignerProperties.GetIsInDesignMode(new DependencyObject());
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        _imageButton = ControlHelper.Find<Button>(this, "PART_ImageButton");
        _imageButton.Click += Select;
        _imageButton.MouseDoubleClick += Edit;

        _textBlock = ControlHelper.Find<TextBlock>(this, "PART_AddTextBlock");
        UpdateText();
    }

    private static void OnTextIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((SlotControl)d).UpdateText();
    }

    private void Select(object sender, RoutedEventArgs e)
    {
        // The DataContext is passed so the command receives the item this slot is bound to.
        SelectCommand?.Execute(DataContext);
    }

    private void UpdateText()
    {
        if (_textBlock == null)
        {
            return;
        }

        // In design mode the raw id is shown and the service locator is not touched.
        if (IsInDesignMode())
        {
            _textBlock.Text = AddTextId;
        }
        else if (!string.IsNullOrEmpty(AddTextId))
        {
            var textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            _textBlock.Text = textProvider.GetText(AddTextId);
        }
        else
        {
            _textBlock.Text = null;
        }

        // Example: an id whose text resolves to an empty string hides the block rather than
        // leaving an empty gap.
        _textBlock.Visibility = string.IsNullOrEmpty(_textBlock.Text) ? Visibility.Collapsed : Visibility.Visible;
    }
}
