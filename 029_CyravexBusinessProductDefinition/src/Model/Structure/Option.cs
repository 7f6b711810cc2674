/*
 * Models configurable options and their selectable values, each option holding a current Value
 * next to a UserValue and serializing itself field by field. Option keeps the shared settings, the
 * completion status and the user-value reset rule. OptionDefaultValue<T> adds a typed default
 * whose setter also rewrites the current Value as text. The bool, number, text and stub graphic
 * options restore that default when no user value applies, and the number option also clamps Value
 * between its bounds. The deserialization constructors read fields in their Serialize order, and
 * referenced Value objects are resolved afterwards in DeserializeReferences.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.ProductDefinition.Debugging;
using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Structure
{
    [DebuggerDisplay("OptionType={OptionType}, Value={Value}, DefaultValue={DefaultValue}, Name={Name}, Text={Text}")]
    public abstract class Option : ProductDefinitionElement, ISorting
    {
        private string _infoUrl;
        private bool _internal;
        private bool _required;
        private int _sorting;
        private string _text;
        private string _urlText;
        /// <summary>
        /// Both Value fields are written as references rather than inline and are filled in
        /// DeserializeReferences, not in the constructor.
        /// </summary>
        private Value _userValue;
        private Value _value;

        public Option(IDeserializationContext context)
            : base(context)
        {
            // Reads the inline fields in exactly the order Serialize writes them.
            _infoUrl = context.ReadString();
            _internal = context.ReadBool();
            _required = context.ReadBool();
            _sorting = context.ReadInt();
            _text = context.ReadString();
            _urlText = context.ReadString();
            OptionType = context.ReadEnum<OptionTypes>();
            // Only the reference ids of Value and then UserValue are taken here.
            // DeserializeReferences pops them into _value and then _userValue, so these two lines
            // and those two pops depend on keeping the same order.
            context.ReadAndPushReferenceId<Value>();
            context.ReadAndPushReferenceId<Value>();
        }

        /// <summary>
        ///   Creates a new instance of an option.
        /// </summary>
        /// <param name = "name">The unique name of the option in the model</param>
        protected Option(string name) : base(name)
        {}

        protected Option(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
        {}

        protected Option(string name, bool active, bool visible) : base(name, active, visible)
        {}

        /// <summary>
        /// Set true by every UserValue assignment and cleared by ResetUserValue and by subclass
        /// getters that insert a placeholder. Serialize does not write it, so a deserialized option
        /// starts with it false.
        /// </summary>
        public bool HasUserValue { get; protected set; }

        /// <summary>
        ///   Provides a link to external informational resources about this
        ///   option, for example to the special urls for files getting
        ///   configured by the option.
        /// </summary>
        [PersistentAttribute]
        public string InfoUrl
        {
            get => _infoUrl;
            set => SetPropertyValue(nameof(InfoUrl), value, ref _infoUrl);
        }

        /// <summary>
        ///   Marks the option as not interesting for the used. In the option
        ///   does not have any effect on the available routes. Setting this
        ///   option automatically sets <c>Active</c> and <c>Visible</c>
        ///   attribute to false because the option should be handled "under
        ///   the hood".
        /// </summary>
        [PersistentAttribute]
        public bool Internal
        {
            get => _internal;
            set
            {
                // Setting true forces Active and Visible to false. Setting false does not restore
                // them.
                SetPropertyValue(nameof(Internal), value, ref _internal);

                if (value)
                {
                    Active = false;
                    Visible = false;
                }
            }
        }

        /// <summary>
        ///   The type of the option.
        /// </summary>
        [PersistentAttribute]
        public OptionTypes OptionType { get; protected set; }

        /// <summary>
        ///   Determines if this node must have been visited before calculation.
        /// </summary>
        [PersistentAttribute]
        public bool Required
        {
            get => _required;
            set => SetPropertyValue(nameof(Required), value, ref _required);
        }

        /// <summary>
        ///   Determines the sorting of the option when the engineer renders
        ///   the option inside a user interface layout.
        /// </summary>
        [PersistentAttribute]
        public int Sorting
        {
            get => _sorting;
            set => SetPropertyValue(nameof(Sorting), value, ref _sorting);
        }

        public virtual CompletionState Status
        {
            get
            {
                var state = CompletionState.complete;
                // Only an option that is required, visible and active can be incomplete. Every
                // other combination reports complete.
                if (Required && Visible && Active)
                {
                    if (Value is null)
                    {
                        state = CompletionState.incomplete;
                    }
                    else if (Value.StringValue == "Null" ||
                             string.IsNullOrEmpty(Value.StringValue) && (Value.ListValue is null || Value.ListValue is not null && Value.ListValue.Count == 0))
                    {
                        state = CompletionState.incomplete;
                    }
                }
                else
                {
                    state = CompletionState.complete;
                }

                return state;
            }
        }

        /// <summary>
        ///   Describes the label that is used whenever there is a user
        ///   readable text for the option for example.
        /// </summary>
        [PersistentAttribute]
        public string Text
        {
            get => _text;
            set => SetPropertyValue(nameof(Text), value, ref _text);
        }

        /// <summary>
        ///   Describes the text on the url that is used whenever there is a
        ///   url for the option.
        /// </summary>
        [PersistentAttribute]
        public string UrlText
        {
            get => _urlText;
            set => SetPropertyValue(nameof(UrlText), value, ref _urlText);
        }

        [PersistentAttribute(false)]
        public virtual Value UserValue
        {
            get => _userValue;
            set
            {
                SetPropertyValue(nameof(UserValue), value, ref _userValue);
                // Set even when the assigned value is null, so any assignment counts as a user
                // choice until ResetUserValue clears it.
                HasUserValue = true;
            }
        }

        [Variable]
        [PersistentAttribute(false)]
        public virtual Value Value
        {
            get => _value;
            set => SetPropertyValue(nameof(Value), value, ref _value);
        }

        /// <summary>
        /// Runs after construction and assigns the fields directly, so none of the property setters
        /// or subclass getters take part.
        /// </summary>
        public override void DeserializeReferences(IDeserializationContext context)
        {
            base.DeserializeReferences(context);
            _value = context.ReadReference<Value>(context.PopReferenceId());
            _userValue = context.ReadReference<Value>(context.PopReferenceId());
        }

        public override void ResetToUserOrDefault()
        {
            base.ResetToUserOrDefault();

            // Copies the user choice into Value only for non-internal options that have one. The
            // subclasses add the opposite branch that restores their default.
            if (!Internal && HasUserValue)
            {
                Value = UserValue;
            }
        }

        /// <summary>
        ///   Sets the user value
        /// </summary>
        /// <param name = "newValue"></param>
        public void ResetUserValue(Value newValue)
        {
            // The setter marks HasUserValue true and the next line clears it again, so newValue is
            // stored without counting as a user choice.
            UserValue = newValue;
            HasUserValue = false;
        }

        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);

            context.Write(_infoUrl);
            context.Write(_internal);
            context.Write(_required);
            context.Write(_sorting);
            context.Write(_text);
            context.Write(_urlText);
            context.Write(OptionType);
            // The references come after all inline fields, matching the read order in the
            // constructor.
            context.WriteReference(_value);
            context.WriteReference(_userValue);
        }
    }

    [DebuggerDisplay("OptionType={OptionType}, Value={Value}, DefaultValue={DefaultValue}, Text={Text}")]
    public class OptionBool : OptionDefaultValue<bool?>
    {
        /// <summary>
        /// The placeholder text that Status treats as incomplete, so a required, visible, active
        /// boolean without a value blocks completion.
        /// </summary>
        public const string NullString = "Null";

        public OptionBool(IDeserializationContext context)
            : base(context)
        {
            // A flag tells whether a default follows, matching the HasValue-then-value pair
            // Serialize writes. Assigning DefaultValue also rewrites Value through the base
            // setter.
            if (context.ReadBool())
            {
                DefaultValue = context.ReadBool();
            }
        }

        public OptionBool(string name) : base(name)
        {
            Init();
        }

        public OptionBool(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
        {
            Init();
        }

        public OptionBool(string name, bool? defaultValue) : base(name, defaultValue)
        {
            Init();
        }

        [PersistentAttribute(false)]
        public override Value UserValue
        {
            get
            {
                // Reading the property can change state. An empty or missing user value is
                // replaced by "Null" and HasUserValue is cleared, although the setter had just set
                // it.
                if (string.IsNullOrEmpty(base.UserValue))
                {
                    base.UserValue = NullString;
                    HasUserValue = false;
                }

                return base.UserValue;
            }
            set => base.UserValue = value;
        }

        [PersistentAttribute(false)]
        [Variable]
        public override Value Value
        {
            get
            {
                // Same placeholder as UserValue, but without touching HasUserValue.
                if (string.IsNullOrEmpty(base.Value))
                {
                    base.Value = NullString;
                }

                return base.Value;
            }
            set => base.Value = value;
        }

        public override void ResetToUserOrDefault()
        {
            base.ResetToUserOrDefault();

            // Complements the base branch, so each reset either keeps the user value or falls back
            // to the default.
            if (Internal || !HasUserValue)
            {
                ResetValue();
            }
        }

        public void ResetUserValue()
        {
            // Restores the default into Value and then records that same value as UserValue
            // without marking it a user choice.
            ResetValue();
            ResetUserValue(Value);
        }

        public void ResetValue()
        {
            // Nullable ToString gives "True" or "False", and a null default gives an empty string,
            // which the Value getter then replaces with "Null".
            Value = DefaultValue.ToString();
        }

        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);

            // Writes the HasValue flag first so that a null default round-trips as absent.
            context.Write(DefaultValue.HasValue);
            if (DefaultValue.HasValue)
            {
                context.Write(DefaultValue.Value);
            }
        }

        private void Init()
        {
            OptionType = OptionTypes.Boolean;
        }
    }

    [DebuggerDisplay("OptionType={OptionType}, Value={Value}, Text={Text}")]
    public abstract class OptionDefaultValue<T> : Option
    {
        private T _defaultValue;

        public OptionDefaultValue(IDeserializationContext context)
            : base(context)
        {}

        protected OptionDefaultValue(string name) : base(name)
        {}

        protected OptionDefaultValue(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
        {}

        protected OptionDefaultValue(string name, T defaultValue) : base(name)
        {
            // Assigned after the base constructor so that Value is initialized from the default as
            // well.
            DefaultValue = defaultValue;
        }

        protected OptionDefaultValue(string name, bool active, bool visible) : base(name, active, visible)
        {}

        /// <summary>
        /// Every assignment, including those from constructors and deserialization, also overwrites
        /// the current Value. A default set after a user choice therefore discards that choice from
        /// Value, while UserValue keeps it.
        /// </summary>
        [PersistentAttribute]
        public T DefaultValue
        {
            get => _defaultValue;
            set
            {
                _defaultValue = value;
                // Converts through the type's TypeDescriptor converter with the invariant culture,
                // e.g. 2.5 for a double.
                Value = StringExtension.InternOrNull(System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value));
            }
        }
    }

    [DebuggerDisplay("OptionType={OptionType}, Value={Value}, Text={Text}")]
    public class OptionList : ListOptionBase
    {
        private bool _isNumberList;

        public OptionList(IDeserializationContext context)
            : base(context)
        {
            // Read after ListOptionBase's own fields, matching Serialize, which writes this flag
            // last.
            _isNumberList = context.ReadBool();
        }

        public OptionList(string name) : base(name)
        {
            Init();
        }

        public OptionList(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
        {
            Init();
        }

        [PersistentAttribute]
        public bool IsNumberList
        {
            get => _isNumberList;
            set => SetPropertyValue(nameof(IsNumberList), value, ref _isNumberList);
        }

        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);
            context.Write(_isNumberList);
        }

        private void Init()
        {
            OptionType = OptionTypes.List;
        }
    }

    [DebuggerDisplay("Name={Name}, Value={Value}")]
    public class OptionListValue : OptionValue
    {
        /// <summary>
        /// A plain string, unlike the Value objects that Option holds.
        /// </summary>
        private string _value;

        public OptionListValue(IDeserializationContext context)
            : base(context)
        {
            _value = context.ReadString();
        }

        /// <summary>
        ///   Creates a new instance
        /// </summary>
        public OptionListValue() : base(string.Empty)
        {}

        /// <summary>
        ///   Creates a new instance
        /// </summary>
        /// <param name = "typeName">The systems type parameter of this object.</param>
        /// <param name = "initializeId"></param>
        public OptionListValue(string typeName, bool initializeId)
            : base(string.Empty, typeName, initializeId)
        {}

        public OptionListValue(string name) : base(name)
        {}

        public OptionListValue(string name, string value, bool active, bool visible) : base(name, active, visible)
        {
            // Goes through SetPropertyValue, like the other persisted setters.
            Value = value;
        }

        [PersistentAttribute]
        public string Value
        {
            get => _value;
            set => SetPropertyValue(nameof(Value), value, ref _value);
        }

        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);
            context.Write(_value);
        }
    }

    [DebuggerDisplay("OptionType={OptionType}, Value={Value}, DefaultValue={DefaultValue}, Text={Text}")]
    public class OptionNumber : OptionDefaultValue<double>
    {
        private double _defaultMaxValue;
        private double _defaultMinValue;
        private double _defaultStepSize;
        /// <summary>
        /// A new number option starts with the range 0..1 and a step of 1, while the default bounds
        /// start at 0. ResetBoundaries before DefaultMaxValue is set therefore narrows the range to
        /// 0..0.
        /// </summary>
        private double _maxValue = 1;
        private double _minValue;
        private double _stepSize = 1;

        public OptionNumber(IDeserializationContext context)
            : base(context)
        {
            // The bounds are read straight into their fields, so the clamping setters and
            // RefreshValue do not run during deserialization. The DefaultValue setter does rewrite
            // Value.
            DefaultValue = context.ReadDouble();
            _defaultMaxValue = context.ReadDouble();
            _defaultMinValue = context.ReadDouble();
            _defaultStepSize = context.ReadDouble();
            _maxValue = context.ReadDouble();
            _minValue = context.ReadDouble();
            _stepSize = context.ReadDouble();
        }

        public OptionNumber(string name) : base(name)
        {
            Init();
        }

        public OptionNumber(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
        {
            Init();
        }

        public OptionNumber(string name, double defaultValue) : base(name, defaultValue)
        {
            Init();
        }

        [PersistentAttribute]
        public double DefaultMaxValue
        {
            get => _defaultMaxValue;
            set => SetPropertyValue(nameof(DefaultMaxValue), value, ref _defaultMaxValue);
        }

        [PersistentAttribute]
        public double DefaultMinValue
        {
            get => _defaultMinValue;
            set => SetPropertyValue(nameof(DefaultMinValue), value, ref _defaultMinValue);
        }

        [PersistentAttribute]
        public double DefaultStepSize
        {
            get => _defaultStepSize;
            set => SetPropertyValue(nameof(DefaultStepSize), value, ref _defaultStepSize);
        }

        [PersistentAttribute(false)]
        [Variable]
        public double MaxValue
        {
            get => _maxValue;
            set
            {
                // Changing a bound immediately re-clamps Value. With Value "5", setting MaxValue
                // to 3 leaves Value "3".
                SetPropertyValue(nameof(MaxValue), value, ref _maxValue);
                RefreshValue();
            }
        }

        [PersistentAttribute(false)]
        [Variable]
        public double MinValue
        {
            get => _minValue;
            set
            {
                SetPropertyValue(nameof(MinValue), value, ref _minValue);
                RefreshValue();
            }
        }

        [PersistentAttribute]
        [Variable]
        public double StepSize
        {
            get => _stepSize;
            set => SetPropertyValue(nameof(StepSize), value, ref _stepSize);
        }

        [PersistentAttribute(false)]
        public override Value UserValue
        {
            get
            {
                // Like the boolean option, but with "0" as the placeholder.
                if (base.UserValue is null || base.UserValue == "")
                {
                    base.UserValue = "0";
                    HasUserValue = false;
                }

                return base.UserValue;
            }
            set => base.UserValue = value;
        }

        [PersistentAttribute(false)]
        [Variable]
        public override Value Value
        {
            get
            {
                if (string.IsNullOrEmpty(base.Value))
                {
                    base.Value = "0";
                }

                return base.Value;
            }
            set => base.Value = value;
        }

        /// <summary>
        /// Does nothing while Value lies within the range. Otherwise it snaps Value to the bound it
        /// passed, parsing and formatting with the invariant culture so that "2.5" keeps its
        /// decimal point.
        /// </summary>
        public void RefreshValue()
        {
            if (ValueIsOk())
            {
                return;
            }

            var value = Convert.ToDouble(Value, System.Globalization.CultureInfo.InvariantCulture);

            // With the range 0..10, a value of 12 becomes "10" and -1 becomes "0". If MinValue
            // exceeds MaxValue, the first branch wins: with 5..3 and a value of 4, the result is
            // "5".
            if (value <= MinValue)
            {
                Value = MinValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (value >= MaxValue)
            {
                Value = MaxValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override void ResetToUserOrDefault()
        {
            // The base copies the user value if one applies, otherwise the default is restored.
            // Bounds are then always reset, which re-clamps whichever value was restored.
            base.ResetToUserOrDefault();
            if (Internal || !HasUserValue)
            {
                ResetValue();
            }

            ResetBoundaries();
        }

        public void ResetUserValue()
        {
            ResetValue();
            ResetUserValue(Value);
        }

        public void ResetValue()
        {
            // The invariant culture keeps the decimal point, giving "2.5" rather than "2,5".
            Value = DefaultValue.ToString(System.Globalization.CultureInfo.InvariantCulture);

            ResetBoundaries();
        }

        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);

            context.Write(DefaultValue);
            context.Write(_defaultMaxValue);
            context.Write(_defaultMinValue);
            context.Write(_defaultStepSize);
            context.Write(_maxValue);
            context.Write(_minValue);
            context.Write(_stepSize);
        }

        public bool ValueIsOk()
        {
            // Both bounds are inclusive, so a value equal to MinValue or MaxValue is accepted.
            var value = Convert.ToDouble(Value, System.Globalization.CultureInfo.InvariantCulture);
            return value >= MinValue && value <= MaxValue;
        }

        private void Init()
        {
            OptionType = OptionTypes.Number;
        }

        /// <summary>
        /// Both bounds are restored first and the current value is then clamped once against the
        /// complete default range.
        /// </summary>
        private void ResetBoundaries()
        {
            // Writing through SetPropertyValue instead of the MaxValue and MinValue setters skips
            // their per-bound RefreshValue call. For example, a value of 45 restored to the
            // default range 0..10 ends as "10".
            SetPropertyValue(nameof(MaxValue), DefaultMaxValue, ref _maxValue);
            SetPropertyValue(nameof(MinValue), DefaultMinValue, ref _minValue);
            RefreshValue();
            // Set after clamping because the clamp uses only the two bounds, never the step size.
            StepSize = DefaultStepSize;
        }
    }

    [DebuggerDisplay("OptionType={OptionType}, Value={Value}, Name={Name}, Text={Text}")]
    public sealed class OptionStubGraphic : OptionDefaultValue<string>
    {
        public OptionStubGraphic(IDeserializationContext context)
            : base(context)
        {
            // Assigning the default also rewrites Value as the converted string.
            DefaultValue = context.ReadString();
        }

        public OptionStubGraphic(string name) : base(name)
        {
            Init();
        }

        public OptionStubGraphic(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
        {
            Init();
        }

        public OptionStubGraphic(string name, string defaultValue) : base(name, defaultValue)
        {
            Init();
        }

        /// <summary>
        /// The Value getter here is not overridden, so no placeholder applies and Value is exactly
        /// what DefaultValue converts to.
        /// </summary>
        public override void ResetToUserOrDefault()
        {
            base.ResetToUserOrDefault();
            if (Internal || !HasUserValue)
            {
                ResetValue();
            }
        }

        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);
            context.Write(DefaultValue);
        }

        public void ResetUserValue()
        {
            ResetValue();
            ResetUserValue(Value);
        }

        public void ResetValue()
        {
            // Converts the string default to the Value type through the Value setter, and so
            // through SetPropertyValue.
            Value = DefaultValue;
        }

        private void Init()
        {
            OptionType = OptionTypes.StubGraphic;
        }
    }

    [DebuggerDisplay("OptionType={OptionType}, Value={Value}, DefaultValue={DefaultValue}, Text={Text}")]
    public class OptionText : OptionDefaultValue<string>
    {
        public OptionText(IDeserializationContext context)
            : base(context)
        {
            // As with the other default options, this assignment also rewrites Value.
            DefaultValue = context.ReadString();
        }

        public OptionText(string name) : base(name)
        {
            Init();
        }

        public OptionText(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
        {
            Init();
        }

        public OptionText(string name, string defaultValue) : base(name, defaultValue)
        {
            Init();
        }

        public override void ResetToUserOrDefault()
        {
            // The same reset rule as the stub graphic option: the user value if present and not
            // internal, otherwise the default.
            base.ResetToUserOrDefault();
            if (Internal || !HasUserValue)
            {
                ResetValue();
            }
        }

        public void ResetUserValue()
        {
            ResetValue();
            ResetUserValue(Value);
        }

        public void ResetValue()
        {
            // No placeholder getter exists for text, so an empty default leaves Value empty, which
            // Status counts as incomplete for a required, visible, active option.
            Value = DefaultValue;
        }

        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);
            context.Write(DefaultValue);
        }

        private void Init()
        {
            OptionType = OptionTypes.Text;
        }
    }

    /// <summary>
    /// A selectable entry of an option. It keeps a current Selected state separate from the
    /// UserSelected state and reads its default flag from the association edge that leads to it.
    /// </summary>
    public abstract class OptionValue : ProductDefinitionElement, ISorting
    {
        private bool _selected;
        private int _sorting;
        private bool _userSelected;

        public OptionValue(IDeserializationContext context)
            : base(context)
        {
            // Read in the same order Serialize writes them.
            _selected = context.ReadBool();
            _sorting = context.ReadInt();
            _userSelected = context.ReadBool();
        }

        /// <summary>
        ///   Creates a new instance of an option.
        /// </summary>
        /// <param name = "name">The unique name of the option in the model</param>
        protected OptionValue(string name) : base(name)
        {
            Selected = false;
        }

        /// <summary>
        ///   Internal constructor for containers used for data transmission
        /// </summary>
        /// <param name = "name">The unique name of the option in the model</param>
        /// <param name = "typeName">The systems type parameter of this object.</param>
        /// <param name = "initializeId"></param>
        protected OptionValue(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
        {
            Selected = false;
        }

        protected OptionValue(string name, bool active, bool visible) : base(name, active, visible)
        {
            // Besides the current flags set by the base, the given active and visible values are
            // also kept as the defaults.
            Selected = false;
            DefaultActive = active;
            DefaultVisible = visible;
        }

        [Variable]
        [PersistentAttribute(false)]
        public bool Selected
        {
            get => _selected;
            set => SetPropertyValue(nameof(Selected), value, ref _selected);
        }

        [PersistentAttribute]
        public int Sorting
        {
            get => _sorting;
            set => SetPropertyValue(nameof(Sorting), value, ref _sorting);
        }

        /// <summary>
        ///   Indicates whether this value is default user selected.
        /// </summary>
        [PersistentAttribute(false)]
        public bool UserSelected
        {
            get => _userSelected;
            set
            {
                // Setting the user selection also sets the current selection. Selected can later
                // change on its own without affecting UserSelected.
                Selected = value;
                SetPropertyValue(nameof(UserSelected), value, ref _userSelected);
            }
        }

        public bool IsDefault()
        {
            // Only an incoming DefaultAssociation edge supplies the flag. With no such edge the
            // value counts as not default.
            var parentEdge = GetEdgeToParent();
            if (parentEdge != null)
            {
                return parentEdge.IsDefault;
            }

            return false;
        }

        public bool IsDefaultOrUserSelected()
        {
            // A user selection wins. Otherwise the edge flag decides, so a value that is neither
            // selected nor linked by a default edge gives false.
            if (!UserSelected)
            {
                return IsDefault();
            }

            return UserSelected;
        }

        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);

            context.Write(_selected);
            context.Write(_sorting);
            context.Write(_userSelected);
        }

        private DefaultAssociation? GetEdgeToParent()
        {
            // Only the first incoming edge is considered. If that edge is of another kind, later
            // edges are not searched.
            var parentEdge = GetIncomingEdges().FirstOrDefault();
            if (parentEdge is DefaultAssociation edge)
            {
                return edge;
            }

            return null;
        }
    }

    /// <summary>
    /// A plain holder for a product type count and name, with no serialization of its own. Id can
    /// only be set inside the class.
    /// </summary>
    public class ProductTypeInformation
    {
        private int? _index;

        public ProductTypeInformation(string id, int count, string additionalType, int? index)
        {
            Count = count;
            AdditionalType = additionalType;
            Id = id;
            Index = index;
        }

        public string Id { get; private set; }

        [Variable(OperandRegions.ProductType)]
        public int Count { get; set; }

        [Variable(OperandRegions.ProductType)]
        public string AdditionalType { get; set; }

        public int? Index
        {
            get => _index;
            set => _index = value;
        }

        /// <summary>
        /// A null Index makes the lifted comparison false. Type "A" with Index 2 gives "A_2", while
        /// a null Index or -1 gives "A".
        /// </summary>
        public string DisplayName => Index >= 0 ? AdditionalType + "_" + Index : AdditionalType;
    }

    /// <summary>
    /// Adds ArticlePropertyKey but overrides neither Serialize nor the deserialization constructor,
    /// so it serializes through OptionList's Serialize.
    /// </summary>
    public class PropertyValueList : OptionList
    {
        private string _articlePropertyKey;

        public PropertyValueList(string name) : base(name)
        {
            Init();
        }

        public PropertyValueList(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
        {
            Init();
        }

        [PersistentAttribute]
        public string ArticlePropertyKey
        {
            get => _articlePropertyKey;
            set => SetPropertyValue(nameof(ArticlePropertyKey), value, ref _articlePropertyKey);
        }

        private void Init()
        {
            // The OptionList constructor runs its own Init first, setting the List type, and this
            // Init then replaces it, so the final type is PropertyValueList.
            OptionType = OptionTypes.PropertyValueList;
        }
    }
}
