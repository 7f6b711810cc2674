using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Cyravex.Collections.Generic;
using Cyravex.Graph;

namespace Cyravex.PropertyGrid
{
    /// <summary>
    /// describes one item in an dropdown box
    /// </summary>
    public class PossibleValueItem : IPossibleValueItem
    {
        #region ctor

        /// <summary>
        /// creates the object form the given parameters
        /// </summary>
        /// <param name="key">item key</param>
        /// <param name="value">item value</param>
        public PossibleValueItem(string key, object value)
        {
            // Both arguments are stored as given, with no null check. The private setters keep the
            // pair fixed after construction.
            Value = value;
            Key = key;
        }

        #endregion

        #region properties

        /// <summary>
        /// gets the item key
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// gets the item value
        /// </summary>
        public object Value { get; private set; }

        #endregion
    }

    /// <summary>
    /// helper class, defines static methods for a properties grid to access the properties
    /// </summary>
    public static class PropertiesHelper
    {
        #region public methods

        /// <summary>
        /// gets the value of the given key form the given IKeyValueContainer
        /// </summary>
        /// <param name="keyValueContainer">keyValueContainer</param>
        /// <param name="key">key</param>
        /// <returns>value</returns>
        public static object GetValue(IKeyValueContainer<string, object> keyValueContainer, string key)
        {
            // Containers that are also graph elements are read through GetProperty instead of the
            // indexer. Every other container is read through its plain indexer.
            var graphElement = keyValueContainer as IGraphElement;

            return graphElement != null ? graphElement.GetProperty(key) : keyValueContainer[key];
        }

        /// <summary>
        /// sets the value of the given key in the given IKeyValueContainer
        /// </summary>
        /// <param name="keyValueContainer">keyValueContainer</param>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        public static void SetValue(IKeyValueContainer<string, object> keyValueContainer, string key, object value)
        {
            // This mirrors GetValue. Graph elements are written through SetProperty, with true
            // passed as its third argument, and other containers through the indexer.
            var graphElement = keyValueContainer as IGraphElement;

            if (graphElement != null)
            {
                graphElement.SetProperty(key, value, true);
            }
            else
            {
                keyValueContainer[key] = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// represents an dataGrid item in the property grid
    /// </summary>
    public class PropertyGridDataGridItem : PropertyGridItem
    {
        #region Constants

        /// <summary>
        /// constant for the property value with the key "ValueTable" (value is of type <see cref="DataTable"/>)
        /// </summary>
        public const string ValueValueTable = "ValueTable";

        #endregion

        #region ctor

        /// <summary>
        /// sets up <see cref="PropertyGridDataGridItem"/> instance with given key value container.
        /// </summary>
        /// <param name="keyValueContainer">key value container</param>
        public PropertyGridDataGridItem(IKeyValueContainer<string, object> keyValueContainer)
            : base(keyValueContainer)
        {
            // The "as" cast leaves ValueTable null, instead of throwing, when the stored value is
            // null or is not a DataTable.
            ValueTable = keyValueContainer[ValueValueTable] as DataTable;
        }

        #endregion

        #region

        /// <summary>
        /// gets the value table (=> the item source)
        /// </summary>
        public DataTable ValueTable { get; set; }

        #endregion
    }

    /// <summary>
    /// represents an header item in the property grid
    /// </summary>
    public class PropertyGridHeader : PropertyGridItem, IPropertyGridHeader
    {
        #region Constants

        /// <summary>
        /// constant for the property value with the key "AdditionalHeader1" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueAdditionalHeader1 = "AdditionalHeader1";

        /// <summary>
        /// constant for the property value with the key "AdditionalHeader2" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueAdditionalHeader2 = "AdditionalHeader2";

        /// <summary>
        /// constant for the property value with the key "IsAdditionalHeader1Visible" (value is of type <see cref="bool"/>)
        /// </summary>
        public const string ValueIsAdditionalHeader1Visible = "IsAdditionalHeader1Visible";

        /// <summary>
        /// constant for the property value with the key "IsAdditionalHeader2Visible" (value is of type <see cref="bool"/>)
        /// </summary>
        public const string ValueIsAdditionalHeader2Visible = "IsAdditionalHeader2Visible";

        #endregion

        #region ctor

        /// <summary>
        /// sets up <see cref="PropertyGridHeader"/> instance with given key value container.
        /// </summary>
        /// <param name="keyValueContainer">key value container</param>
        public PropertyGridHeader(IKeyValueContainer<string, object> keyValueContainer)
            : base(keyValueContainer)
        {
            // Header texts are taken only when they are stored as strings. Any other value leaves
            // them null.
            var value = keyValueContainer[ValueAdditionalHeader1] as string;
            if (value != null)
            {
                AdditionalHeader1 = value;
            }

            // The visibility flags are read when stored as text or as a boxed bool. A value of any
            // other type is skipped, and the flag keeps its default of true.
            // bool.Parse accepts "true" or "false" in any casing and throws FormatException on any
            // other text.
            var stringValue = keyValueContainer[ValueIsAdditionalHeader1Visible] as string;
            if (stringValue != null)
            {
                IsAdditionalHeader1Visible = bool.Parse(stringValue);
            }
            else if (keyValueContainer[ValueIsAdditionalHeader1Visible] is bool)
            {
                IsAdditionalHeader1Visible = (bool)keyValueContainer[ValueIsAdditionalHeader1Visible];
            }

            value = keyValueContainer[ValueAdditionalHeader2] as string;
            if (value != null)
            {
                AdditionalHeader2 = value;
            }

            stringValue = keyValueContainer[ValueIsAdditionalHeader2Visible] as string;
            if (stringValue != null)
            {
                IsAdditionalHeader2Visible = bool.Parse(stringValue);
            }
            else if (keyValueContainer[ValueIsAdditionalHeader2Visible] is bool)
            {
                IsAdditionalHeader2Visible = (bool)keyValueContainer[ValueIsAdditionalHeader2Visible];
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// gets or sets the additional header in the first column
        /// </summary>
        public string AdditionalHeader1 { get; set; }

        /// <summary>
        /// gets or sets a value which indicates whether the first additional header is visible or not
        /// </summary>
        public bool IsAdditionalHeader1Visible { get; set; } = true;

        /// <summary>
        /// gets or sets the additional header in the second column
        /// </summary>
        public string AdditionalHeader2 { get; set; }

        /// <summary>
        /// gets or sets a value which indicates whether the second additional header is visible or not
        /// </summary>
        public bool IsAdditionalHeader2Visible { get; set; } = true;

        #endregion
    }

    /// <summary>
    /// defines functionality for objects, which will be shown in the <see cref="PropertyGrid"/> as properties
    /// </summary>
    public class PropertyGridItem : IPropertyGridItem
    {
        #region Constants

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "CheckBox" (<see cref="ValueType"/> must be of type Check Box)
        /// </summary>
        public const string ValueTypeCheckBox = "CheckBox";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "ComboBox" (<see cref="ValueType"/> must be of type Combo Box)
        /// </summary>
        public const string ValueTypeComboBox = "ComboBox";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "ListBox" (<see cref="ValueType"/> must be of type List Box)
        /// </summary>
        public const string ValueTypeListBox = "ListBox";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "DataGrid" (<see cref="ValueType"/> must be of type DataGrid)
        /// </summary>
        public const string ValueTypeDataGrid = "DataGrid";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "NumericUpDown" (<see cref="ValueType"/> must be of type Numeric Up Down)
        /// </summary>
        public const string ValueTypeNumericUpDown = "NumericUpDown";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "TextBox" (<see cref="ValueType"/> must be of type Text Box)
        /// </summary>
        public const string ValueTypeTextBox = "TextBox";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "Text" (<see cref="ValueType"/> must be of type Text)
        /// </summary>
        public const string ValueTypeText = "Text";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "Header" (<see cref="ValueType"/> must be of type Header)
        /// </summary>
        public const string ValueTypeHeader = "Header";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "TextWithHyperLink" (<see cref="ValueType"/> must be of type Text with hyper links)
        /// </summary>
        public const string ValueTypeTextWithHyperLink = "TextWithHyperLink";

        /// <summary>
        /// constant for the property value with the key "AdditionalValue" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueAdditionalValue = "AdditionalValue";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "MultiHeader" (<see cref="ValueType"/> must be of type Header with additional headers)
        /// </summary>
        public const string ValueTypeMultiHeader = "MultiHeader";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "NumericUpDownText" (<see cref="ValueType"/> must be of type Numeric Up Down with additional Text)
        /// </summary>
        public const string ValueTypeNumericUpDownText = "NumericUpDownText";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "RepeatedProperty" (<see cref="ValueType"/> must be of type RepeatedProperty)
        /// </summary>
        public const string ValueTypeRepeatedProperty = "RepeatedProperty";

        /// <summary>
        /// constant for the property value <see cref="ValueType"/> with the value "PlainText" (<see cref="ValueType"/> must be of type PlainText)
        /// </summary>
        public const string ValueTypePlainText = "PlainText";

        /// <summary>
        /// constant for the property value with the key "Topic" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueTopic = "Topic";

        /// <summary>
        /// constant for the property value with the key "CurrentValue" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueCurrentValue = "CurrentValue";

        /// <summary>
        /// constant for the property value with the key "DefaultValue" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueDefaultValue = "DefaultValue";

        /// <summary>
        /// constant for the property value with the key "Description" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueDescription = "Description";

        /// <summary>
        /// constant for the property value with the key "Enabled" (value is of type <see cref="bool"/>)
        /// </summary>
        public const string ValueEnabled = "Enabled";

        /// <summary>
        /// constant for the property value with the key "Expand" (value is of type <see cref="bool"/>)
        /// </summary>
        public const string ValueExpand = "Expand";

        /// <summary>
        /// constant for the property value with the key "ValueType" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueValueType = "ValueType";

        /// <summary>
        /// constant for the property value with the key "MaxLength" (value is of type <see cref="int"/>)
        /// </summary>
        public const string ValueMaxLength = "MaxLength";

        /// <summary>
        /// constant for the property value with the key "SettingName" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueSettingName = "SettingName";

        /// <summary>
        /// constant for the property value with the key "IgnoreSettingsName" (value is of type <see cref="bool"/>)
        /// </summary>
        public const string ValueIgnoreSettingsName = "IgnoreSettingsName";

        /// <summary>
        /// constant for the property value with the key "DataSource" (value is of type <see cref="PossibleValueItem"/>)
        /// </summary>
        public const string ValueDataSource = "DataSource";

        /// <summary>
        /// constant for the property value with the key "Items" (value is of type <see cref="IEnumerable{Object}"/>)
        /// </summary>
        public const string ValueItems = "Items";

        /// <summary>
        /// constant for the property value <see cref="PropertyGridRepeatedPropertyItem.Children"/> with the the key "RepeatedPropertyChildItems" (value is of type <see cref="List{PropertyGridItem}"/>)
        /// </summary>
        public const string RepeatedPropertyChildItems = "RepeatedPropertyChildItems";

        /// <summary>
        /// constant for the property value <see cref="RepetitionCount"/> with the the key "RepetitionCountProperty"
        /// </summary>
        public const string RepetitionCountProperty = "RepetitionCountProperty";
        
        /// <summary>
        /// constant for the property value with the key "IsResettable (=> whether the property can be reset or not)" (value is of type <see cref="bool"/>)
        /// </summary>
        public const string ValueIsResettable = "IsResettable";

        /// <summary>
        /// constant for the property value <see cref="Footer"/> with the the key "Footer"
        /// </summary>
        public const string ValueFooter = "Footer";
        #endregion

        #region private member

        /// <summary>
        /// This is the explicitly assigned text id. When it is null or empty, TextId falls back to
        /// the setting name.
        /// </summary>
        private string _textId;

        #endregion

        #region ctor

        /// <summary>
        /// sets up <see cref="PropertyGridItem"/> instance with given key value container.
        /// </summary>
        /// <param name="keyValueContainer">key value container</param>
        public PropertyGridItem(IKeyValueContainer<string, object> keyValueContainer)
        {
            // Every key below is optional. A null value leaves the property at its default, except
            // MaxLength, which falls back to 100. Description, Expand, MaxLength, SettingName,
            // Topic and ValueType have no setter, so this constructor is the only place they get a
            // value.
            KeyValueContainer = keyValueContainer;

            // description
            object value;
            if ((value = keyValueContainer[ValueDescription]) != null)
            {
                Description = value.ToString();
            }

            // isEnabled
            if ((value = keyValueContainer[ValueEnabled]) != null)
            {
                // Parsing ToString() accepts a boxed bool as well as the text "True" or "False".
                // Any other text throws FormatException and aborts construction. The same applies
                // to Expand, IsResettable and IgnoreSettingsName below.
                Enabled = bool.Parse(value.ToString());
            }

            // expand
            if ((value = keyValueContainer[ValueExpand]) != null)
            {
                Expand = bool.Parse(value.ToString());
            }

            // group
            if ((value = keyValueContainer[ValueTopic]) != null)
            {
                Topic = value.ToString();
            }

            // settings name
            if ((value = keyValueContainer[ValueSettingName]) != null)
            {
                SettingName = value.ToString();
            }

            // current value
            var stringValue = PropertiesHelper.GetValue(keyValueContainer, ValueCurrentValue) as string;
            // Only the current value is read through PropertiesHelper, so only it goes through
            // GetProperty on graph elements. The other keys use the indexer directly. A non-string
            // or empty value counts as absent and leaves CurrentValue null.
            if (!string.IsNullOrEmpty(stringValue))
            {
                CurrentValue = stringValue;
            }

            // default value
            stringValue = keyValueContainer[ValueDefaultValue] as string;
            // As with the current value, an empty or non-string default is ignored, so
            // DefaultValue stays null rather than empty.
            if (!string.IsNullOrEmpty(stringValue))
            {
                DefaultValue = stringValue;
            }

            // value type
            if ((value = keyValueContainer[ValueValueType]) != null)
            {
                ValueType = value.ToString();
            }

            // resettable
            if ((value = keyValueContainer[ValueIsResettable]) != null)
            {
                IsResettable = bool.Parse(value.ToString());
            }

            if ((value = keyValueContainer[ValueFooter]) != null)
            {
                Footer = value.ToString();
            }

            // max length
            if ((value = keyValueContainer[ValueMaxLength]) != null)
            {
                // int.Parse uses the current culture and throws on text that is not an integer or
                // lies beyond the int range. For example, a stored 50 or "50" gives 50, and a
                // missing key gives 100.
                MaxLength = int.Parse(value.ToString());
            }
            else
            {
                MaxLength = 100;
            }

            // additional value
            stringValue = keyValueContainer[ValueAdditionalValue] as string;
            // Unlike the current and default values, an empty string is kept here, so
            // AdditionalValue can be "" as well as null.
            if (stringValue != null)
            {
                AdditionalValue = stringValue;
            }

            // ignore settingsName
            if ((value = keyValueContainer[ValueIgnoreSettingsName]) != null)
            {
                IgnoreSettingsName = bool.Parse(value.ToString());
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// gets whether the settingsName should be used or not
        /// </summary>
        public bool IgnoreSettingsName { get; set; }

        /// <summary>
        /// gets of sets the current value
        /// </summary>
        public string CurrentValue { get; set; }

        /// <summary>
        /// gets or sets the additional value
        /// </summary>
        public string AdditionalValue { get; set; }

        /// <summary>
        /// gets or sets the text id for the text in the property grid (null => default format)
        /// </summary>
        public string PrintingStringFormatTextId { get; set; }

        /// <summary>
        /// gets the default value
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// gets the description of the property
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// gets whether the element is enabled or not
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// gets whether the grouping should be expanded or not
        /// </summary>
        public bool Expand { get; }

        /// <summary>
        /// gets the key value container
        /// </summary>
        public IKeyValueContainer<string, object> KeyValueContainer { get; }

        /// <summary>
        /// gets the maximum length of the property value
        /// </summary>
        public int MaxLength { get; }

        /// <summary>
        /// gets the name of the setting
        /// </summary>
        public string SettingName { get; }

        /// <summary>
        /// gets or sets the temporary value
        /// </summary>
        public string TemporaryValue { get; set; }

        /// <summary>
        /// gets or sets the text id for the value
        /// </summary>
        public string TextId
        {
            get
            {
                // An explicitly set non-empty id wins. Otherwise the setting name is used, or an
                // empty string when IgnoreSettingsName is set. For example, with no id set and
                // SettingName "Width", TextId is "Width" when the flag is false and "" when it is
                // true.
                if (!string.IsNullOrEmpty(_textId))
                {
                    return _textId;
                }
                return IgnoreSettingsName ? string.Empty : SettingName;
            }
            // Assigning null or an empty string restores the fallback to the setting name.
            set { _textId = value; }
        }

        /// <summary>
        /// gets the group of this element
        /// </summary>
        public string Topic { get; }

        /// <summary>
        /// gets the value type to identify the ui element
        /// </summary>
        public string ValueType { get; }

        /// <summary>
        /// gets or sets the name of the property which is used to repeat this property grid item (=> how often this property grid item has to be shown)
        /// </summary>
        public string RepetitionCount { get; set; }

    /// <summary>
    /// gets or sets whether the property can be reset or not
    /// </summary>
    public bool IsResettable { get; set; }

    /// <summary>
    /// gets or sets the footer
    /// </summary>
    public string Footer { get; set; }

    #endregion
  }

    /// <summary>
    /// helper container to read values form a array of <see cref="PropertyGridItem" />s 
    /// </summary>
    public class PropertyGridKeyValueContainer
    {
        #region fields

        /// <summary>
        /// The list instance is created once and never replaced. The setter only refills it.
        /// </summary>
        private readonly List<PropertyGridItem> _propertyGridItems = new List<PropertyGridItem>();

        #endregion

        #region properties

        /// <summary>
        /// gets or sets the <see cref="IKeyValueContainer{String,Object}" />
        /// </summary>
        public IKeyValueContainer<string, object> KeyValueContainer { get; set; }

        /// <summary>
        /// gets or sets the <see cref="List{PropertyGridItem}" />
        /// </summary>
        public IEnumerable<PropertyGridItem> PropertyGridItems
        {
            // This returns the internal list itself, not a copy, so a later assignment through the
            // setter changes what earlier readers see.
            get { return _propertyGridItems; }

            set
            {
                // A null assignment is treated as an empty sequence.
                if (value == null)
                {
                    _propertyGridItems.Clear();
                    return;
                }
                // An equal sequence (the same items in the same order, by default equality) leaves
                // the list untouched. This also covers assigning the getter's own result back.
                // Without this check, Clear would empty the list before AddRange copied from it.
                if (_propertyGridItems.SequenceEqual(value))
                {
                    return;
                }
                // The value is enumerated only after the Clear. It must not be a deferred query
                // over this same list, or it yields nothing.
                _propertyGridItems.Clear();
                _propertyGridItems.AddRange(value);
            }
        }

        #endregion
    }

    /// <summary>
    /// represents an numeric up down item in the property grid
    /// </summary>
    public class PropertyGridNumericUpDownItem : PropertyGridItem, IPropertyGridNumericUpDownItem
    {
        #region Constants

        /// <summary>
        /// constant for the property value with the key "StepSize" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueStepSize = "StepSize";

        /// <summary>
        /// constant for the property value with the key "Max" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueMax = "Max";

        /// <summary>
        /// constant for the property value with the key "Min" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueMin = "Min";

        /// <summary>
        /// constant for the property value with the key "DecimalPlace" (value is of type <see cref="string"/>)
        /// </summary>
        public const string ValueDecimalPlace = "DecimalPlace";
        #endregion

        #region autoproperties

        /// <summary>
        /// gets or sets the min value as string
        /// </summary>
        public string Min { get; set; }

        /// <summary>
        /// gets or sets the max value as string
        /// </summary>
        public string Max { get; set; }

        #endregion

        #region private member

        /// <summary>
        /// StepSize is nullable, but the constructor always assigns a number. Only the setter can
        /// make it null.
        /// </summary>
        private double? _stepSize;

        #endregion

        #region ctor

        /// <summary>
        /// sets up <see cref="PropertyGridNumericUpDownItem"/> instance with given key value container.
        /// </summary>
        /// <param name="keyValueContainer">key value container</param>
        public PropertyGridNumericUpDownItem(IKeyValueContainer<string, object> keyValueContainer) : base(keyValueContainer)
        {
            // Min, Max and StepSize must be present, because calling ToString on a null value
            // throws NullReferenceException. Min and Max are kept as unparsed text.
            Min = keyValueContainer[ValueMin].ToString();
            Max = keyValueContainer[ValueMax].ToString();
            // The step size is parsed with the invariant culture, so a dot is always the decimal
            // separator whatever the UI culture. For example, "0.5" is a half step.
            _stepSize = Convert.ToDouble(keyValueContainer[ValueStepSize].ToString(), CultureInfo.InvariantCulture);
            // DecimalPlace is optional: a missing value becomes "0" and so 0. Convert.ToInt32
            // converts a boxed number directly and parses text with the current culture.
            DecimalPlace = Convert.ToInt32(keyValueContainer[ValueDecimalPlace] ?? "0");
        }

        #endregion

        #region properties

        /// <summary>
        /// gets or sets the step size
        /// </summary>
        public double? StepSize
        {
            get { return _stepSize; }
            set { _stepSize = value; }
        }

        /// <summary>
        /// gets or sets the decimal place
        /// </summary>
        public int DecimalPlace { get; set; }

        #endregion
    }

    /// <summary>
    /// represents an Plain text item in the property grid
    /// </summary>
    public class PropertyGridPlainText : PropertyGridItem
    {
        #region ctor

        /// <summary>
        /// sets up <see cref="PropertyGridPlainText"/> instance with given key value container.
        /// </summary>
        /// <param name="keyValueContainer">key value container</param>
        public PropertyGridPlainText(IKeyValueContainer<string, object> keyValueContainer)
            : base(keyValueContainer)
        {
        }

        #endregion
    }


    /// <summary>
    /// This is a grid item that carries child items, and in RepetitionCount the name of the
    /// property that gives how often they are shown.
    /// </summary>
    public class PropertyGridRepeatedPropertyItem : PropertyGridItem
    {
        #region ctor

        /// <summary>
        /// Constructor sets up <see cref="PropertyGridItem"/> instance with given key value container.
        /// </summary>
        /// <param name="keyValueContainer">key value container</param>
        public PropertyGridRepeatedPropertyItem(IKeyValueContainer<string, object> keyValueContainer)
            : base(keyValueContainer)
        {
            // A missing count leaves RepetitionCount null instead of throwing.
            RepetitionCount = keyValueContainer[RepetitionCountProperty]?.ToString();
            // Only a value implementing IList<PropertyGridItem>, such as a list or an array of
            // items, is taken, and it is kept by reference. Any other value leaves Children null.
            var children = keyValueContainer[RepeatedPropertyChildItems] as IList<PropertyGridItem>;
            Children = children;
        }

        #endregion

        #region Properties

        /// <summary>
        /// gets or sets the children of this <see cref="PropertyGridItem"/>.
        /// </summary>
        public IList<PropertyGridItem> Children { get; set; }

        #endregion
    }


    /// <summary>
    /// represents an text with hyper links item in the property grid
    /// </summary>
    public class PropertyGridTextWithHyperLinkItem : PropertyGridItem
    {
        #region Constants

        /// <summary>
        /// constant for the property value with the key "HyperLinks" ((value is of type <see cref="List{Tuple{String,String}}"/>) with the tuples in the format (text, where/with the hyper link should be shown, url is the tuple item2 so the url to call)
        /// </summary>
        public const string ValueHyperLinks = "HyperLinks";
        #endregion

        #region properties

        /// <summary>
        /// gets a <see cref="List{T}"/> with the <see cref="Tuple{T1,T2}"/>s for the hyper link items
        /// </summary>
        public IList<Tuple<string, string>> HyperLinks => _hyperLinks;

        /// <summary>
        /// This list is filled once, in the constructor. HyperLinks exposes the same mutable list.
        /// </summary>
        private readonly IList<Tuple<string, string>> _hyperLinks = new List<Tuple<string, string>>();

        #endregion

        #region ctor

        /// <summary>
        /// sets up <see cref="PropertyGridTextWithHyperLinkItem"/> instance with given key value container.
        /// </summary>
        /// <param name="keyValueContainer">key value container</param>
        public PropertyGridTextWithHyperLinkItem(IKeyValueContainer<string, object> keyValueContainer)
            : base(keyValueContainer)
        {
            // The stored value must be a sequence of string tuples. A value of any other type
            // makes the cast throw InvalidCastException during construction.
            _hyperLinks.AddRange((IEnumerable<Tuple<string, string>>) keyValueContainer[ValueHyperLinks]);
        }

        #endregion
    }
}
