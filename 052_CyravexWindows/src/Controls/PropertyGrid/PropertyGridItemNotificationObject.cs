using Cyravex.PropertyGrid;

namespace Cyravex.Windows.Controls.PropertyGrid;

/// <summary>
/// A row of the <see cref="PropertyGrid"/>: the values of a model <see cref="PropertyGridItem"/>, copied at
/// construction; CurrentValue (and Enabled, Footer) raise PropertyChanged, so the row's template and the
/// listeners (e.g. a device property writer) follow edits.
/// </summary>
public class PropertyGridItemNotificationObject : NotificationObject, IPropertyGridItem
{
    private string _currentValue;
    private bool _enabled;
    private string _footer;

    public PropertyGridItemNotificationObject(Cyravex.PropertyGrid.PropertyGridItem propertyGridItem)
    {
        SettingName = propertyGridItem.SettingName;
        ValueType = propertyGridItem.ValueType;
        DefaultValue = propertyGridItem.DefaultValue;
        Description = propertyGridItem.Description;
        TextId = propertyGridItem.TextId;
        Topic = propertyGridItem.Topic;
        Expand = propertyGridItem.Expand;
        MaxLength = propertyGridItem.MaxLength;
        AdditionalValue = propertyGridItem.AdditionalValue;
        IsResettable = propertyGridItem.IsResettable;
        _enabled = propertyGridItem.Enabled;
        _footer = propertyGridItem.Footer;
        _currentValue = propertyGridItem.CurrentValue;
    }

    public string SettingName { get; }

    private object _contentRightOfHeader;

    /// <summary>
    /// Extra content a configurator shows beside the row's header (e.g. an info button's view model); null for none.
    /// </summary>
    public object ContentRightOfHeader
    {
        get => _contentRightOfHeader;
        set
        {
            _contentRightOfHeader = value;
            OnPropertyChanged(nameof(ContentRightOfHeader));
        }
    }

    public string ValueType { get; }

    public string DefaultValue { get; }

    private string _description;
    private string _textId;

    /// <summary>
    /// Settable (079's accessory import gives an item the text it shows).
    /// </summary>
    public string Description
    {
        get => _description;
        set
        {
            _description = value;
            OnPropertyChanged(nameof(Description));
        }
    }

    public string TextId
    {
        get => _textId;
        private set
        {
            _textId = value;
            OnPropertyChanged(nameof(TextId));
        }
    }

    /// <summary>
    /// Gives the item another text id (label).
    /// </summary>
    public void UpdateTextId(string textId)
    {
        TextId = textId;
    }

    public string Topic { get; }

    public bool Expand { get; }

    public int MaxLength { get; }

    public string AdditionalValue { get; }

    public bool IsResettable { get; }

    public string CurrentValue
    {
        get => _currentValue;
        set
        {
            if (_currentValue == value)
            {
                return;
            }

            _currentValue = value;
            OnPropertyChanged(nameof(CurrentValue));
        }
    }

    public bool Enabled
    {
        get => _enabled;
        set
        {
            if (_enabled == value)
            {
                return;
            }

            _enabled = value;
            OnPropertyChanged(nameof(Enabled));
        }
    }

    public string Footer
    {
        get => _footer;
        set
        {
            if (_footer == value)
            {
                return;
            }

            _footer = value;
            OnPropertyChanged(nameof(Footer));
        }
    }

    /// <summary>
    /// Puts a resettable row back on its default value.
    /// </summary>
    protected virtual void Reset()
    {
        if (!IsResettable)
        {
            return;
        }

        CurrentValue = DefaultValue;
    }
}
